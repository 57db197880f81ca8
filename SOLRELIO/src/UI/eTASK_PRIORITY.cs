namespace SOLRELIO.UI
{
    /// <summary>
    /// Priority level of a <see cref="DPITask"/>.
    /// </summary>
    public enum eTASK_PRIORITY
    {
        PRIORITY_LEVEL4 = 4
    }
}
