using System;

namespace Swift.Infra.Clock
{
    /// <summary>
    /// 클라이언트 타임과 관련된 기능 정의
    /// </summary>
    public interface IServerTime
    {
        /// <summary>
        /// Nothing here fixes the DateTime Kind passed to Open or returned by LocalTime.
        /// </summary>
        void Open(DateTime serverTime);
        System.DateTime LocalTime();
    }
}
