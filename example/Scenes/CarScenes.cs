public static partial class Scenes
{
    static void City()
    {
    }

    static void Drift()
    {
    }

    static void Japan()
    {
    }

    static void Online()
    {
    }
}
