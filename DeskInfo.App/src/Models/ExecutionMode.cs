namespace DeskInfo.App.Models
{
    /// <summary>
    /// 운영(Live) 모드 = ExecType.Release
    /// </summary>
    public static class ExecutionMode
    {
        public const ExecType Live = ExecType.Release;
    }
}
