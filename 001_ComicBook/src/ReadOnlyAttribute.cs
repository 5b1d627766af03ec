/// <summary>
/// Shows a field in the Inspector without letting it be edited; no effect outside the editor.
/// </summary>
public class ReadOnlyAttribute : System.Attribute
{
}
