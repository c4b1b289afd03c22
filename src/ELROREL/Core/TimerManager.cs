using System;
using System.Collections.Generic;


namespace ELROREL.Core
{
    /// <summary>
    /// 计时器管理
    /// </summary>
    public class TimerManager
    {
        private class Timer
        {
            public float delay;
            public float elapsed;
            public Action<float> callback;
        }

        #region 字段

        private List<Timer> _timers = new List<Timer>();

        #endregion

        /// <summary>
        /// Runs the callback once, with the time waited, after delay seconds of updates.
        /// </summary>
        public void Regist(Action<float> callback, float delay)
        {
            _timers.Add(new Timer { delay = delay, callback = callback });
        }

        public void Update(float deltaTime)
        {
            // Timers registered by a callback start counting on the next update.
            foreach (var timer in _timers.ToArray())
            {
                timer.elapsed += deltaTime;
                if (timer.elapsed >= timer.delay)
                {
                    _timers.Remove(timer);
                    timer.callback(timer.elapsed);
                }
            }
        }
    }
}
