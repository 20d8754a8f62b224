/*
 * Rounds a value to a multiple of a unit, and reports whether any network adapter other than
 * loopback is up.
 */
using System;

namespace NorlaDor.YSR.YSRComClass
{
    public class UBMath
    {
        /// <summary>aUnit 단위로 맞춘다: aMode 0 반올림, 1 절사(버림), 2 올림 (DB 함수 MRound와 같은 규칙)</summary>
        public static double MRound(double aValue, double aUnit, int aMode)
        {
            // A zero unit would divide by zero, so the value is returned unchanged.
            if (aUnit == 0) return aValue;
            double q = aValue / aUnit;
            switch (aMode)
            {
                case 1: q = Math.Truncate(q); break;
                case 2: q = Math.Ceiling(q); break;
                // Any mode other than 1 or 2 rounds half away from zero. For 1250 with unit 100, q
                // is 12.5, which rounds to 13, giving 1300; mode 1 gives 1200.
                default: q = Math.Round(q, MidpointRounding.AwayFromZero); break;
            }
            return q * aUnit;
        }
    }

    public class YSRNetwork
    {
        /// <summary>바깥 망에 닿는지: 되돌이(loopback)가 아닌 동작 중인 네트워크 카드가 있는지</summary>
        public static bool IsConnectedToInternet()
        {
            foreach (System.Net.NetworkInformation.NetworkInterface ni in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up &&
                    ni.NetworkInterfaceType != System.Net.NetworkInformation.NetworkInterfaceType.Loopback)
                    return true;
            }
            return false;
        }
    }
}
