/// <summary>
/// Music volume setting, 0..1.
/// </summary>
public class MMusic {
	public static float volume = 1;
}
