/*
 * Defines a report contract: a write-only printer setting, plus print and preview.
 */
namespace NorlaDor.YSR.YSRPrint
{
	internal interface IReport
	{
		string Printer
		{
			set;
		}
		void Print();
		void PrintPreview();
	}
}
