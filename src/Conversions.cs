/// <summary>
/// Holds one unit factor: metres times MetersToFeet gives feet, e.g. 100 m becomes about 328 ft.
/// </summary>
public static class Conversions {
	public const float MetersToFeet=3.28084f;
}
