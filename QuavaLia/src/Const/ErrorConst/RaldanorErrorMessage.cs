/*
 * Maps integer login result codes to Korean messages, with 0 as the entry for an unrecognised
 * error. Looking up a code with no entry through the indexer throws KeyNotFoundException.
 */
using System.Collections.Generic;

namespace QuavaLia.Const.ErrorConst
{
    public static class RaldanorErrorMessage
    {
        public static readonly Dictionary<int, string> LoginErrorMessages = new Dictionary<int, string>
        {
            { 0, "확인되지 않는 오류" },
            { 200, "로그인 성공" },
            { 7000, "미가입(불일치) 요양기관" },
            { 7001, "미승인 요양기관" },
            { 7002, "미등록 계정" },
            { 7003, "비활성화 계정" },
            { 7004, "지원되지 않는 의사랑 버전" },
        };
    }

}
