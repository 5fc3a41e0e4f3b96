/// <summary>
/// Points needed to unlock the next game, shown in the Home popup.
/// </summary>
public class UnlockSystem
{
    public static int ToUnlockNew = 1000;
}
