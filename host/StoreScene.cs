using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        // The store, in the menu and in the levels.
        static StoreScript Store(GameObject parent, TopBarScript topBar, MainMenu menu)
        {
            GameObject store = Obj("Store", parent, Constants.T_STORE, false);
            StoreScript script = Add<StoreScript>(store);
            script.topBar = topBar;
            script.menuScript = menu;
            return script;
        }
    }
}
