// Stand-in for XNA's gamer services (the console's sign-in, marketplace and trial service).
// The game runs as a trial, nobody is signed in and the marketplace sells nothing.
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Storage;

[assembly: InternalsVisibleTo("Tests")]

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        /// <summary>Always a trial at run time; only a test may set it otherwise.</summary>
        public static bool IsTrialMode { get; internal set; } = true;

        public static bool IsVisible => false;

        /// <summary>Buys nothing.</summary>
        public static void ShowMarketplace(PlayerIndex player) { }

        /// <summary>There is one storage device, so the selector completes at once.</summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            Task<StorageDevice> result = Task.FromResult(new StorageDevice());
            callback?.Invoke(result);
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent => false;
    }

    public class SignedInGamer
    {
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class SignedInGamerCollection
    {
        /// <summary>Nobody is signed in.</summary>
        public SignedInGamer this[PlayerIndex index] => null;
    }

    public static class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    /// <summary>The component the game adds; it also runs the keyboard-fed controller stand-in.</summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
            VirtualController.Open();
        }

        public override void Update(GameTime gameTime)
        {
            VirtualController.Update();
        }
    }
}
