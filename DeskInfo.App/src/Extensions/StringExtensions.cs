namespace DeskInfo.App.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// null 이면 null, 아니면 Trim
        /// </summary>
        public static string SafeTrim(this string value)
        {
            return value?.Trim();
        }
    }
}
