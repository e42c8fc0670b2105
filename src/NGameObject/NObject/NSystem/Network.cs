using System;

namespace NGameObject.NObject.NSystem
{
    /// <summary>
    /// 외부 연결 관리 객체
    /// </summary>
    public class Network
    {
        /// <summary>
        /// 아이피
        /// </summary>
        public string Ip = "127.0.0.1";
        /// <summary>
        /// 포트
        /// </summary>
        public UInt16 Port = 7201;
        /// <summary>
        /// 최근 타이틀 리턴한 틱
        /// </summary>
        public int LastReturnTitleTick { get; set; }

        #region 생성자
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public Network()
        {
            // Taken from Environment.TickCount, which is an int in milliseconds and wraps around
            // after about 24.9 days of uptime.
            this.LastReturnTitleTick = Environment.TickCount;
        }
        #endregion
    }
}
