namespace ELROREL.Core.Helper
{
    /// <summary>
    /// The save's language: 0 unset, 1 English, 2 Chinese.
    /// </summary>
    public static class LanguageType
    {
        public const int English = 1;
        public const int Chinese = 2;
    }
}
