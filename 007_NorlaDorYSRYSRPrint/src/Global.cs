namespace NorlaDor.YSR.YSRPrint {
}
