/*
 * Execution modes; STG equals Staging, and Release makes LogHelper's debug methods return early.
 */
namespace DeskInfo.App.Models
{
	public enum ExecType : int
	{
		None = 0,
		Local = 1,
		Debug = 2,
		Staging = 3,
		Release = 4,
		STG = Staging
	}
}
