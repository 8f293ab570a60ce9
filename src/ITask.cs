/*
 * Minimal task contract: a serial id and a done flag.
 */
namespace GameFramework
{
    internal interface ITask
    {
        int SerialId
        {
            get;
        }

        bool Done
        {
            get;
        }
    }
}
