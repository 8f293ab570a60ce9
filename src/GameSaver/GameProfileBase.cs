/*
 * Base class for profile types; auto-registration only accepts classes that derive from it
 * directly.
 */
using GameFramework;
using GameFramework.GameSaver;

namespace GameFramework.GameSaver
{
    public abstract class GameProfileBase
    {
        protected GameProfileBase()
        {

        }
    }
}
