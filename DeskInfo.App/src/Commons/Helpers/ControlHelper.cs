using System;
using System.Linq;
using System.Reflection;

namespace DeskInfo.App.Commons.Helpers
{
    public static class ControlHelper
    {
        /// <summary>
        /// 같은 형식의 새 컴포넌트를 만들고, 그 형식이 선언한 읽기/쓰기 속성 값을 복사
        /// </summary>
        public static T CloneComponent<T>(T source) where T : new()
        {
            var clone = new T();
            foreach (var p in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(p => p.CanRead && p.CanWrite))
            {
                p.SetValue(clone, p.GetValue(source));
            }
            return clone;
        }
    }
}
