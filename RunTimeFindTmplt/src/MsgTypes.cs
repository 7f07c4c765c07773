namespace RunTimeFindTmplt
{
    /// <summary>
    /// Message levels of PutMessage (the WinDLL log levels).
    /// </summary>
    static class MsgTypes
    {
        public const short Debug = WinDLL.LVDebug;
        public const short Info = WinDLL.LVInfo;
        public const short Warning = WinDLL.LVWarn;
        public const short Error = WinDLL.LVErr;
    }
}
