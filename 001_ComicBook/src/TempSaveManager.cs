/// <summary>
/// Simple singleton
/// </summary>
public class TempSaveManager
{
    private static TempSaveManager instance = null;

    /// <summary>
    /// Private, so instances come only from Instance; it also records itself as the shared
    /// instance.
    /// </summary>
    private TempSaveManager()
    {
        instance = this;
    }

    /// <summary>
    /// Created lazily on first access and kept in a static field for the life of the process.
    /// </summary>
    public static TempSaveManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TempSaveManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// The volumes start at 1, are stored exactly as set with no range check, and live only in
    /// memory.
    /// </summary>
    private float voiceVolume = 1f;
    private float backgroundVolume = 1f;
    private float effectVolume = 1f;

    public float VoiceVolume
    {
        get { return voiceVolume; }
        set { voiceVolume = value; }
    }
    public float BackgroundVolume
    {
        get { return backgroundVolume; }
        set { backgroundVolume = value; }
    }
    public float EffectVolume
    {
        get { return effectVolume; }
        set { effectVolume = value; }
    }
}
