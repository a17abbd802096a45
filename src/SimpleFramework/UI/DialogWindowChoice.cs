/*
 * Dialog answers: OK and CANCEL, YES and NO.
 */
namespace SimpleFramework.UI
{
	public enum DialogWindowChoice
	{
		OK,
		CANCEL,
		YES,
		NO
	}
}
