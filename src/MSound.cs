/// <summary>
/// Sound volume setting, 0..1.
/// </summary>
public class MSound {
	public static float volume = 1;
}
