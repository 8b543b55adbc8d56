/// <summary>
/// View ids passed to SLPopoutController; popup windows use 901.
/// </summary>
public static class VIEW_ID
{
	public const int PopOutWindow = 901;
}
