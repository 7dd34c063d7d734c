namespace EVRIVIK.Project.License
{
    /// <summary>
    /// How the activation window activates the program: through the activation page, or with a
    /// licence file (.dclic).
    /// </summary>
    public enum ActivationModes
    {
        online,
        offline
    }
}
