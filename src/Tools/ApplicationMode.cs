namespace Mars.Common.Tools
{
    /// <summary>
    /// Режим работы фреймворка
    /// </summary>
    public enum ApplicationMode
    {
        /// <summary>
        /// Самостоятельное приложение в Windows
        /// </summary>
        Standalone,
        /// <summary>
        /// Через драйвер TWAIN
        /// </summary>
        TWAIN,
        /// <summary>
        /// Implicit value 2; members inserted above it shift that number.
        /// </summary>
        Terminating
    }
}
