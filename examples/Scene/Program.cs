// The host's part: creates the objects of the game's first scene and runs the player loop on standard input.
public static class Program
{
    public static void Main()
    {
    }
}
