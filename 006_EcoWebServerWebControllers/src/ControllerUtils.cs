/*
 * Helpers for web controllers that turn day inputs into clamped second ranges, check users by
 * name, object or auth token against the ban list, convert between game items and transfer
 * objects, and turn failed results into exceptions. Most checks come in pairs: a Controller
 * extension that forwards to a static overload, so other code can call the same logic. Failures
 * come back either as a ValResult holding a localized message or, through ThrowOnBadResult and
 * ThrowError, as an EcoWebServerError with status 400.
 */
using System.Collections.Generic;
using System.Linq;
using Eco.Core.Utils;
using Eco.Gameplay.Items;
using Eco.Gameplay.Players;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.Shared.Time;
using Eco.Shared.Utils;
using Eco.Simulation.Time;
using Eco.Plugins.Networking;
using Eco.Shared;
using Microsoft.AspNetCore.Mvc;
using Range = Eco.Shared.Math.Range;

namespace Eco.WebServer.Web.Controllers
{
    internal static class ControllerUtils
    {
        /// <summary>
        /// Sentinel meaning "current world time", matched by exact equality, so only -1 itself
        /// triggers it.
        /// </summary>
        public const double DefaultTimeValue = -1;
        /// <summary>
        /// Validity is checked after both ends are converted and clamped; for example, start 5 days
        /// and end 2 days give a range whose start exceeds its end, which throws.
        /// </summary>
        public static Range InputDaysToRangeSeconds(this Controller controller, double startDays, double endDays)
        {
            var range = new Range(InputDaysToQuerySeconds(startDays), InputDaysToQuerySeconds(endDays));
            if (!range.IsValid) ThrowError(controller, $"Input time range ({startDays}, {endDays}) is invalid");
            return range;
        }

        /// <summary>
        /// Example: three days into the world, an input of 10 days clamps down to current world
        /// seconds, and any negative input other than -1 clamps to 0.
        /// </summary>
        private static float InputDaysToQuerySeconds(double days)
        {
            // Default value returns the current world time
            if (days == DefaultTimeValue) return (float)(WorldTime.Seconds);
            // Otherwise, return user value but clamp within reasonable range
            return Mathf.Clamp((float)TimeUtil.DaysToSeconds(days), 0f, (float)WorldTime.Seconds);
        }

        public static ValResult<User> ValidateUsername(this Controller controller, string username)
        {
            return ValidateUsername(username);
        }

        public static ValResult<User> ValidateUsername(string username)
        {
            var user = UserManager.FindUserByName(username);
            // An unknown name gives a failed result, not an exception.
            if (user == null) return new ValResult<User>(Localizer.Do($"User '{username}' is not a user on this server."));
            return ValidateUser(user);
        }

        public static ValResult<User> ValidateUser(this Controller controller, User user)
        {
            return ValidateUser(user);
        }

        public static ValResult<User> ValidateUser(User user)
        {
            if (UserManager.Config.UserPermission.BlackList.Contains(user))
            {
                return new ValResult<User>(Localizer.Do($"User '{user.Name}' is banned on this server."));
            }
            return new ValResult<User>(user);
        }

        /// <summary>
        /// The admin requirement applies only when the server requires authentication, so otherwise
        /// any valid, unbanned token passes.
        /// </summary>
        public static void ValidateAdmin(this Controller controller, string authtoken, string tokenType)
        {
            var result = controller.ThrowOnBadResult(controller.ValidateAuthtoken(authtoken, tokenType));
            if (!result.IsAdminOrDev && UserManager.RequireAuthentication)  controller.ThrowError("You must be an admin on this server to set server config.");
        }
        
        public static ValResult<User> ValidateAuthtoken(this Controller controller, string authtoken, string tokenType)
        {
            return ValidateAuthtoken(authtoken, tokenType);
        }

        public static ValResult<User> ValidateAuthtoken(string authtoken, string tokenType)
        {
            if (string.IsNullOrEmpty(authtoken)) return ValResult<User>.LocalizeStr("'authtoken' can't be empty'");
            if (string.IsNullOrEmpty(tokenType)) return ValResult<User>.LocalizeStr("'tokenType' can't be empty'");

            // The server ID is formatted as 32 hex digits without hyphens.
            var userResult = UserManager.Obj.VerifyAndLookUpUser(NetworkManager.ServerID.ToString("N"), authtoken, tokenType);
            // A failed verification is passed back unchanged; a verified user still goes through
            // the ban check.
            if (!userResult.Success) return userResult;
            return ValidateUser(userResult.Val);
        }

        public static IEnumerable<Item> ToGameItems(this Controller controller, IEnumerable<DataTransferObjects.ItemStack> items)
        {
            // Each stack expands into Quantity references to the same item instance. Evaluation is
            // lazy, so the unrecognized-item error is thrown while the result is enumerated, not
            // when this method returns.
            return items.SelectMany(stack =>
            {
                var itemType = Item.Get(stack.Item.TypeName);
                if (itemType == null) controller.ThrowError("Unrecognized item '" + stack.Item.TypeName + "'");
                return Enumerable.Repeat(itemType, stack.Quantity);
            });
        }

        public static IEnumerable<DataTransferObjects.Item> ToDtoItems(IEnumerable<Item> items)
        {
            return items.Select(item => new DataTransferObjects.Item(item));
        }

        public static IEnumerable<DataTransferObjects.ItemStack> ToDtoStacks(DynamicInventory inventory)
        {
            // Empty stacks are skipped.
            return inventory.NonEmptyStacks.Select(stack => new DataTransferObjects.ItemStack(new DataTransferObjects.Item(stack.Item), stack.Quantity));
        }

        public static void ThrowOnBadResult(this Controller controller, params Result[] results)
        {
            // Stops at the first failure, reporting only that result's message.
            foreach (var result in results)
            {
                if (!result.Success) controller.ThrowError(result.Message);
            }
        }

        public static T ThrowOnBadResult<T>(this Controller controller, ValResult<T> result)
        {
            // ThrowError always throws, so Val is returned only for a successful result.
            if (!result.Success) controller.ThrowError(result.Message);
            return result.Val;
        }

        public static void ThrowError(this Controller controller, string message)
        {
            controller.ThrowError(Localizer.DoStr(message));
        }

        public static void ThrowError(this Controller controller, LocString message)
        {
            // Every error raised here uses HTTP status 400.
            throw new EcoWebServerError(message, 400);
        }

        /// <summary>
        /// True means the caller may proceed; false means the caller should return the BadRequest
        /// placed in result.
        /// </summary>
        public static bool VerifyDebugCalls(this Controller controller, out IActionResult result)
        {
            if (UserManager.Config.AllowDebugCalls) { result = null; return true; }
           
            result = controller.BadRequest("Cannot make this call unless 'AllowDebugCalls' is checked on the server.");
            return false;
        }

        public static IActionResult ResultOrNotFound(this Controller controller, object value)
        {
            // Null becomes a 404; any other value is wrapped as-is in an ObjectResult.
            if (value == null) return controller.NotFound();
            return new ObjectResult(value);
        }
    }
}
