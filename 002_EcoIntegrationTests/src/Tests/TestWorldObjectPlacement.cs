using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Numerics;
using Eco.Core.Tests;
using Eco.Core.Utils;
using Eco.Gameplay.Items;
using Eco.Gameplay.Interactions;
using Eco.Gameplay.Systems;
using Eco.Gameplay.Players;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Systems.Messaging.Chat.Commands;
using Eco.IntegrationTests.Framework;
using Eco.Shared.Items;
using Eco.Shared.IoC;
using Eco.Shared.Math;
using Eco.Shared.Networking;
using Eco.Shared.Utils;
using static Eco.Gameplay.Objects.WorldObjectManager;
using Quaternion = Eco.Shared.Math.Quaternion;


namespace Eco.IntegrationTests.Tests
{
    using Helpers = Eco.IntegrationTests.Framework.Helpers;
    /// <summary>
    /// Places every spawnable world object 50 cells above the admin, then destroys it, and can also
    /// interact with it first.
    /// </summary>
    [ChatCommandHandler]
    static class TestWorldObjectPlacement
    {
        // these objects don't work when placed
        private static string[] ignorelist = new string[] { "Ramp", "PhysicsWorldObject", "ClaimStakeObject", "FoundationObject", "FoundatinObject", "PipeEmitterObject", "AxeCalorieBuffObject", "GlobalCalorieBuffObject", "PoweredStorageSiloObject", "SmallWoodSignObject" };



        /// <summary> 
        /// This will attempt to place all the game objects in the world.
        /// This will catch issues when the objects are serialize/deserialize when placed in the world.
        /// </summary>
        [ChatSubCommand("Test", "Attempts placing all objects in the world", ChatAuthorizationLevel.DevOrAdmin)]
        [CITest(true)]
        public static void PlaceObjects(User user)
        {
            Stopwatch sw = new Stopwatch();
            var pos = user.Position.CeilingToInt() + Vector3i.Up * 50;

            sw.Restart();
            try
            {
                // The try is outside the loop, so the first failure ends the whole run. That
                // includes a failed placement and a disconnect. After that, success is not
                // reported.
                foreach (var objectType in GetAccessibleObjects())
                {
                    
                    // place the object and then destroy it
                    var placedObj = ForceAdd(objectType, user, pos, Quaternion.Identity);
                    if (placedObj != null)
                    {
                        placedObj.Destroy();

                        if (!Helpers.CheckIfUserIsOnline(user, true))
                            UserDisconnected();
                    }
                    else FailedToPlaceObject(objectType);


                }
                // The stopwatch is still running here, so the reported time is read before it is
                // stopped.
                Helpers.Success(sw.ElapsedMilliseconds, "All object placed in ");
            }
            catch (Exception e)
            {
                Helpers.Log(e, "Exception thrown while trying to place an object");
            }
            finally
            {
                // stop the timer
                sw.Stop();
            }
        }


        /// <summary> 
        /// This will attempt to place all the game objects in the world.
        /// This will catch issues when the objects are serialize/deserialize when interacted with.
        /// </summary>
        [ChatSubCommand("Test", "Attempts to interact with all objects in the world", ChatAuthorizationLevel.DevOrAdmin)]
        [CITest(true)]
        public static void InteractObjects(User user)
        {
            Stopwatch sw = new Stopwatch();
            var pos = user.Position.CeilingToInt() + Vector3i.Up * 50;
            // The original position is saved so the finally block can put the admin back there,
            // even after an exception.
            var finalPos = user.Position;
            // move the player to the new location
            user.Player.SetPosition(pos + Vector3i.Back * 2);
            user.Player.SetFlying(true);

            sw.Restart();
            try
            {
                foreach (var objectType in GetAccessibleObjects())
                {
                    // place the object and then destroy it
                    var placedObj = ForceAdd(objectType, user, pos, Quaternion.Identity);
                    if (placedObj != null)
                    {
                        
                        // The distance is measured from the player's actual position, so it is
                        // about 2 for each object.
                        var interactionInfo = new InteractionInfo { TargetObject = placedObj, Position = placedObj.Position, Distance = Vector3.Distance(user.Player.RawPos(), placedObj.Position) };
                        InteractionContext interaction;


                        interactionInfo.Method = InteractionMethod.ActLeft; // left click
                        interaction = interactionInfo.MakeContext(user.Player);
                        placedObj.OnActLeft(interaction);


                        interactionInfo.Method = InteractionMethod.ActRight; // right click
                        interaction = interactionInfo.MakeContext(user.Player);
                        placedObj.OnActRight(interaction);

                        // Each object is destroyed before the next one is placed at the same
                        // position.
                        placedObj.Destroy();

                        if (!Helpers.CheckIfUserIsOnline(user, true))
                            UserDisconnected();
                    }
                    else FailedToPlaceObject(objectType);

                }
                Helpers.Success(sw.ElapsedMilliseconds, "All object interaction in ");
            }
            catch (Exception e)
            {
                Helpers.Log(e, "Exception thrown while trying to interact with an object");
            }
            finally
            {
                // stop the timer
                sw.Stop();
                // move the player to the original location
                user.Player.SetPosition(finalPos);
                user.Player.SetFlying(false);
            }
        }

        private static IEnumerable<Type> GetAccessibleObjects()
        {
            // Only concrete types that are enabled by feature config, are not marked NotSpawnable,
            // and are not on the ignore list are included.
            return ServiceHolder<IWorldObjectManager>.Obj.AllWorldObjectTypes.Values.Where(x => !x.IsAbstract && FeatureConfig.IsFeatureOfTypeAvailable(x) && !ReflectionUtils.HasAttribute<NotSpawnable>(x) && !Helpers.IgnoreThisObject(x.Name, ignorelist));
        }

        private static void FailedToPlaceObject(Type t) => throw new Exception("Failed to place object " + t.Name);
        // if we did this earlier we wont have a user to test things with.
        private static void UserDisconnected() => throw new Exception("User Disconnected");
    }
}
