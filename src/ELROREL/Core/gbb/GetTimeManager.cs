namespace ELROREL.Core.gbb
{
    /// <summary>
    /// 时间管理: timers that advance every frame across scene loads.
    /// </summary>
    public static class GetTimeManager
    {
        public static TimerManager timerManager
        {
            get { return GlobalManager.Instance.timerManager; }
        }
    }
}
