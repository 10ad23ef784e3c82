/*
 * Delegate signatures for callbacks that take a bool, an int or a status string, or that return a
 * bool, plus an enum naming network connection events with None as its default.
 */
namespace BRANELOR
{
    public delegate void BoolParameterDelegate(bool Bool);
    public delegate bool BoolReturnDelegate();
    public delegate void IntParameterDelegate(int Value);
    public delegate void MainBoolParameterDelegate(bool Bool);
    public delegate void StringParameterDelegate(string StatusText);
    public delegate void ThreadFinishedDelegate(bool Bool);
    public enum NetworkEventType
    {
        None,
        Connected,
        Disconnected
    }
}
