/*
 * Integer codes for database outcomes: locked table, failed query, intended query error.
 */
namespace TelnoNix.Constant.ErrorConst
{
    public static class DbErrorCode
    {
        public static readonly int TableLocked = 50001;
        public static readonly int QueryError = -1;
        public static readonly int IntendedQueryError = 0;
    }
}
