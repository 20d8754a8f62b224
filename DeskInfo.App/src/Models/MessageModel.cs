namespace DeskInfo.App.Models
{
    /// <summary>
    /// Msg 헤더정보
    /// </summary>
    public class HeaderModel
    {
        /// <summary>
        /// 타입 (E:알림설정, M:메일, S:Support)
        /// </summary>
        public string Header { get; set; }
        /// <summary>
        /// PCID
        /// </summary>
        public string PCID { get; set; }
    }
    /// <summary>
    /// Msg My진료실
    /// </summary>
    public class MsgM
    {
        /// <summary>
        /// 타입 (E:알림설정, M:메일, S:Support)
        /// </summary>
        public string Header { get; set; }
        /// <summary>
        /// PCID
        /// </summary>
        public string PCID { get; set; }
        /// <summary>
        /// 데이터
        /// </summary>
        public DeskInfoM Data { get; set; }
    }

    /// <summary>
    /// Msg 알림설정
    /// </summary>
    public class MsgE
    {
        /// <summary>
        /// 타입 (E:알림설정, M:메일, S:Support)
        /// </summary>
        public string Header { get; set; }
        /// <summary>
        /// PCID
        /// </summary>
        public string PCID { get; set; }
        /// <summary>
        /// 데이터
        /// </summary>
        public DeskInfoE Data { get; set; }
    }

    /// <summary>
    /// Msg SUPPORT
    /// </summary>
    public class MsgS
    {
        /// <summary>
        /// 타입 (E:알림설정, M:메일, S:Support)
        /// </summary>
        public string Header { get; set; }
        /// <summary>
        /// PCID
        /// </summary>
        public string PCID { get; set; }
        /// <summary>
        /// 데이터
        /// </summary>
        public DeskInfoS Data { get; set; }
    }

    /// <summary>
    /// 알림설정창 오픈
    /// </summary>
    public class DeskInfoE
    {

        /// <summary>
        /// 창 오픈 결과 (Open:오픈, Reload:닫힌 화면 새로고침)
        /// </summary>
        public string MessageType { get; set; }
        /// <summary>
        /// 알림설정창 X 위치
        /// </summary>
        public int X { get; set; }
        /// <summary>
        /// 알림설정창 Y 위치
        /// </summary>
        public int Y { get; set; }
        /// <summary>
        /// 알림설정창 y축
        /// </summary>
        public int H { get; set; }
        /// <summary>
        /// 알림설정창 x축
        /// </summary>
        public int W { get; set; }

    }

    /// <summary>
    /// My 진료실 오픈
    /// </summary>
    public class DeskInfoM
    {
        /// <summary>
        /// 오픈 타입 (Inform:대시보드, ALERT_MESSAGE:수신함, SEND_MESSAGE:송신함, MESSAGE_SEND:쪽지쓰기, SOS:Support, 그 외:그룹)
        /// </summary>
        public string EntryType { get; set; }
    }

    /// <summary>
    /// 지원센터 오픈
    /// </summary>
    public class DeskInfoS
    {
        /// <summary>
        /// 클릭 타입(SOS_SUPPORT : 지원센터)
        /// </summary>
        public string EntryType { get; set; }
    }
}
