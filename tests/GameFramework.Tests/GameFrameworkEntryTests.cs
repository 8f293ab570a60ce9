/*
 * Checks that the entry caches the Lua manager until Shutdown and that LoadLua goes through the
 * resource manager given to it. It also expects GameFrameworkException for a null resource manager
 * and for LoadLua on a fresh manager that has none.
 */
using GameFramework.Lua;
using GameFramework.Resource;
using Xunit;

// GameFrameworkEntry, PlayerPrefs and the network reachability are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameFramework.Tests
{
    public class GameFrameworkEntryTests
    {
        private sealed class TestResourceManager : IResourceManager
        {
            public object LoadLua(string luaAssetName)
            {
                // Echoing the asset name shows the test that LoadLua passed it through unchanged.
                return "-- script " + luaAssetName;
            }
        }

        [Fact]
        public void LuaManagerComesFromTheEntryAndLoadsThroughItsResourceManager()
        {
            // Clears any modules left by other tests so this test starts from an empty entry.
            GameFrameworkEntry.Shutdown();
            ILuaManager luaManager = GameFrameworkEntry.GetModule<ILuaManager>();
            Assert.Same(luaManager, GameFrameworkEntry.GetModule<ILuaManager>());

            luaManager.SetResourceManager(new TestResourceManager());
            Assert.Equal("-- script a.lua", luaManager.LoadLua("a.lua"));
            Assert.Throws<GameFrameworkException>(() => luaManager.SetResourceManager(null));

            GameFrameworkEntry.Shutdown();
            ILuaManager freshManager = GameFrameworkEntry.GetModule<ILuaManager>();
            Assert.NotSame(luaManager, freshManager);
            Assert.Throws<GameFrameworkException>(() => freshManager.LoadLua("a.lua"));
        }
    }
}
