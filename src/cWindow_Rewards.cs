/// <summary>
/// Rewards window (not in these scenes); the smart box only checks for its type and reads its slots.
/// </summary>
public class cWindow_Rewards : cWindow
{
}
