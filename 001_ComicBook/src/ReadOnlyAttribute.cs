/// <summary>
/// Marks an inspector field that the editor shows but does not let the user change; it has no
/// effect while the game runs.
/// </summary>
public class ReadOnlyAttribute : System.Attribute {
}
