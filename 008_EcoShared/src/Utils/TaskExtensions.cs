namespace Eco.Shared.Utils
{
    using System;
    using System.Threading.Tasks;

    public static class TaskExtensions
    {
        /// <summary>Awaits the task; gives null when it ran through, else the error's message (the error is logged).</summary>
        public static async Task<string> TryAndCatchError(this Task task)
        {
            try
            {
                await task;
                return null;
            }
            catch (Exception e)
            {
                Log.WriteException(e);
                return e.Message;
            }
        }
    }
}
