// Stands in for the DarkTonic Master Audio plug-in: the scripts only import its namespace, so
// it holds one empty type.
namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
    }
}
