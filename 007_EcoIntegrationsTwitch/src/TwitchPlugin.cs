using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Eco.Core.Plugins.Interfaces;
using Eco.Core.Plugins;
using Eco.Core.Utils;
using Eco.Core.Utils.Logging;
using Eco.Core.Utils.Threading;
using Eco.Gameplay.Players;
using Eco.Plugins.Networking;
using Eco.Shared;
using Eco.Shared.Localization;
using Eco.Shared.Utils;
using Eco.Twitch.Shared;
using Eco.Twitch.Shared.Models.Datasets;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using Eco.Gameplay.Settlements;
using Eco.Twitch.Shared.Models.Actions;
using Eco.Twitch.Shared.Models.Messages;
using Eco.Integrations.Twitch.Actions;
using Eco.Integrations.Twitch.Models;
using Eco.Integrations.Twitch.Datasets;
using Eco.Gameplay.Utils;
using Newtonsoft.Json;

namespace Eco.Integrations.Twitch
{
    /// <summary>
    /// The Eco Twitch Plugin
    /// </summary>
    [LocDisplayName("TwitchPlugin")]
    public class TwitchPlugin : Singleton<TwitchPlugin>, IShutdownablePlugin, IServerPlugin, IInitializablePlugin, IThreadedPlugin, IDisplayablePlugin, IGUIPlugin, IHasDisplayTabs, IDisplayTab, IGameServerClientV1, IConfigurablePlugin, IEditablePlugin
    {
        public ThreadSafeAction<object, string> ParamChanged { get; set; } = new ThreadSafeAction<object, string>();

        /// <summary>
        /// Interval at which we send data over a signalr connection to twitch
        /// </summary>
        const int UpdatePeriodInSeconds = 5;

        /// <summary>
        /// Maximum amount of data we can send in a single SignalR Request
        /// <br/>set to 10KB
        /// </summary>
        const int MaxMessageSize = 10 * 1024;

        #region Private Members
        private HubConnection? ebsHubConnection;
        private IWorker? updateWorker;

        private readonly ThreadSafeList<GroupedSignalRMessage> queue = new();
        private readonly List<IDatasetListener> datasetListeners = new();
        private readonly List<EBSActionHandler> actionHandlers = new();
        private bool markDisconnect;
        public readonly List<string> SubscribedChannels = new();
        internal readonly ConcurrentDictionary<User, ThreadSafeList<Settlement>> UserToSettlementMap = new();
        #endregion

        private PluginConfig<TwitchPluginConfig> config;
        /// <summary>The IPluginConfig interface implemented by the plugin.</summary>
        public IPluginConfig PluginConfig => config;

        #region Editable plugin interface
        /// <summary>Returns the configuration object used for GUI editing.</summary>
        public object GetEditObject() => config.Config;

        /// <summary>Called when the configuration editor has changed the configuration object.</summary>
        public void OnEditObjectChanged(object o, string param)
        {
        }
        #endregion

        /// <summary>String representation</summary>
        public override string ToString() => Localizer.DoStr("Twitch");

        /// <summary>
        /// Gets the current status of the signalr connection.
        /// </summary>
        /// <returns>String: Current status of the signalr connection</returns>
        public string? GetStatus()
        {
            if (ebsHubConnection != null)
                return ebsHubConnection.State.ToString();

            return "Not Initialized";
        }

        /// <summary>
        /// Which section of the plugin tabs should this plugin be placed under
        /// </summary>
        /// <returns>The category of the plugin</returns>
        public string GetCategory()
        {
            return Localizer.DoStr("Gameplay");
        }

        /// <summary>
        /// The status page display string.
        /// </summary>
        /// <returns>The text to display on the server's status page.</returns>
        public string GetDisplayText()
        {
            StringBuilder sb = new();

            sb.AppendLine($"Current Connection Status: {this.GetStatus()}");
            sb.AppendLine();

            sb.AppendLine($"Twitch Users Online: {UserManager.TwitchStreamerCount}");
            foreach (User user in UserManager.TwitchUsers)
            {
                sb.AppendLine($"- {user.Name} ({user.TwitchId})");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns whether or not the SignalR hub connection is connected.
        /// </summary>
        /// <returns>Bool: Is connected to the SignalR hub</returns>
        private bool ConnectedToEBS()
        {
            return ebsHubConnection != null && ebsHubConnection.State == HubConnectionState.Connected;
        }


        /// <summary>
        /// Initialization, called when each plugin is loaded.
        /// </summary>
        public void Initialize(TimedTask timer)
        {
            //Create the config object. We will use this to let the user determine whether they 
            //want this feature active or not.
            config = new PluginConfig<TwitchPluginConfig>("Twitch", updateListenersOnChange: false);

            //Hook into the events we need for processing twitch users.
            Player.OnTwitchEnableStateChange.Add(OnTwitchEnableStateChange);
            UserManager.OnUserLoggedOut.Add(OnUserLoggedOut);

            AddHandlersByReflection();

            //build our connection and set our event handlers.
            this.ebsHubConnection = new HubConnectionBuilder().WithUrl($"{config.Config.BackendUrl}/api/v1/gameserver", options =>
            {
                // The server id is sent in "N" format, which is 32 hex digits with no hyphens.
                options.Headers.Add("X-Eco-ServerId", NetworkManager.Config.ID.ToString("N"));
                options.Headers.Add("X-Eco-Version", EcoVersion.Version);
            })
                .WithAutomaticReconnect(new TwitchRetryPolicy())
                .ConfigureLogging(logging =>
                {
                    logging.ClearProviders();
                    logging.AddEcoMicrosoftLogger();
                    logging.SetMinimumLevel(LogLevel.Warning);
                })
                .Build();

            // These handlers keep the subscribed channels and the dataset listeners in step with
            // the connection state.
            this.ebsHubConnection.Closed += OnConnectionClosedAsync;
            this.ebsHubConnection.Reconnecting += OnConnectionReconnectingAsync;
            this.ebsHubConnection.Reconnected += OnConnnectionReconnectedAsync;


            // Incoming actions arrive as context, request id, action name and JSON data. The order
            // of these type arguments must match ReceiveTwitchActionAsync.
            this.ebsHubConnection.On<TwitchActionContext, Guid, string, string>("ReceiveTwitchActionAsync", ReceiveTwitchActionAsync);
        }

        private Task OnConnectionClosedAsync(Exception? ex)
        {
            Log.WriteErrorLineLocStr($"Connection to Twitch EBS lost. Attempting to reconnect in 30 seconds.");
            if (ex is not null)
            {
                Log.WriteException(ex);
            }

            //unsubscribe all channels because they will be resubscribed on reconnect
            this.SubscribedChannels.Clear();
            //shutdown the dataset listeners
            this.ShutdownDatasetListeners();
            //go thru all online users and tell every custom UI that they are no longer live.
            UserManager.OnlineUsers.Where(user => user.TwitchId.IsSet()).ForEach(user => this.UnsubscribeFromTwitchChannel(user.TwitchId, user.Player));

            return Task.CompletedTask;
        }

        private Task OnConnectionReconnectingAsync(Exception? ex)
        {
            Log.WriteLine(Localizer.DoStr("Attempting to reconnect to Twitch EBS"));

            if (ex is not null)
            {
                Log.WriteException(ex);
            }

            return Task.CompletedTask;
        }

        private async Task OnConnnectionReconnectedAsync(string? connectionId)
        {
            Log.WriteLine(Localizer.Do($"Connection to Twitch EBS established: {connectionId}"));

            //unsubscribe all channels because they will be resubscribed
            this.SubscribedChannels.Clear();

            //go thru the online twitch users, resubscribe and check if live on twitch
            foreach (User user in UserManager.OnlineUsers)
            {
                // Only players who still have Twitch enabled are resubscribed. Each subscription
                // also checks that the channel is live, so a streamer who went offline is switched
                // off here.
                if (user.TwitchId.IsSet() && user.Player.TwitchEnabled)
                {
                    var result = await this.SubscribeTwitchChannelAsync(user.TwitchId);
                    user.Player.SetTwitchEnabledOnServer(result);
                }
            }

            //rebuild and resend all the datasets
            this.ResendAllDatasets();
        }

        #region Update Loop

        /// <summary>
        /// Tells the plugin to shutdown and free any held resources
        /// </summary>
        public async Task ShutdownAsync()
        {
            Player.OnTwitchEnableStateChange.Remove(OnTwitchEnableStateChange);
            UserManager.OnUserLoggedOut.Remove(this.OnUserLoggedOut);

            if (updateWorker != null)
                await updateWorker.ShutdownAsync();

            // StopAsync is only called while connected. Before that, the worker is shut down so no
            // tick can send during or after the stop.
            if (ebsHubConnection != null && (this.ConnectedToEBS()))
            {
                await ebsHubConnection.StopAsync();
            }
        }

        /// <summary>
        /// This event is called once at startup after plugin loading is complete. Anything that interacts with another plugin should be started here.
        /// </summary>
        public void Run()
        {
            // The worker flushes the queue every UpdatePeriodInSeconds, which is 5, so queued
            // messages can wait up to about 5 seconds.
            updateWorker = PeriodicWorkerFactory.CreateWithInterval(TimeSpan.FromSeconds(UpdatePeriodInSeconds), SendPendingMessagesToEBS);
            updateWorker.Start(ThreadPriorityTaskFactory.BelowNormal);
        }

        private async Task SendPendingMessagesToEBS(CancellationToken token = default)
        {
            // Messages stay queued while there is no live connection and go out on the first tick
            // after the connection comes back.
            if (ebsHubConnection is null || (!this.ConnectedToEBS()) || !queue.AnyNotNull())
                return;

            // Takes a snapshot and empties the queue in one step, so anything queued while the
            // sends below are awaited waits for the next tick instead of being lost or sent twice.
            ImmutableList<GroupedSignalRMessage> messages = queue.GetAndClear();

            foreach (GroupedSignalRMessage message in messages)
            {
                // Each message in a group is sent in order. A failure is logged and the loop moves
                // on to the next message, so a dataset update can still reach the EBS with one
                // chunk missing.
                foreach (SignalRMessage method in message.Messages)
                {
                    try
                    {
                        //Send the message!
                        await ebsHubConnection.SendAsync(method.MessageType, method.Payload, token);
                    }
                    catch (Exception ex)
                    {
                        Log.WriteError(Localizer.DoStr("Failed to send message to Twitch EBS"), ex);
                    }
                }
            }

            // The stop runs only after every queued message has been sent, so the final
            // unsubscribe message gets out before the connection closes.
            if (this.markDisconnect)
            {
                this.markDisconnect = false;
                await ebsHubConnection.StopAsync(token);
            }
        }

        private void QueueSignalRMessages(params SignalRMessage[] messages)
        {
            queue.Add(new() { Messages = messages });
        }

        private void QueueSignalRMessage(string type, ISignalRPayload payload)
        {
            this.QueueSignalRMessages(CreateSignalRMessage(type, payload));
        }

        private SignalRMessage CreateSignalRMessage(string type, ISignalRPayload payload)
        {
            return new()
            {
                MessageType = type,
                Payload = payload,
            };
        }
        #endregion

        #region Channel Subscription
        private void OnTwitchEnableStateChange(User user, bool state)
        {
            if (!user.TwitchId.IsSet())
                return;

            if (state)
            {
                // The listeners are notified once the subscribe attempt finishes, whether it
                // succeeded or not, because the continuation ignores the result.
                this.SubscribeTwitchChannelAsync(user.TwitchId, user.Player).ContinueWith(success =>
                {
                    //notify listeners that this user is now live.
                    this.NotifyListenersOfStreamer(user);
                });
            }
            else
            {
                this.UnsubscribeFromTwitchChannel(user.TwitchId, user.Player);
            }
        }

        /// <summary>
        /// Returns false on a timeout, a non-success status or any exception. A success body that
        /// is not "true" or "false" makes bool.Parse throw, which also gives false.
        /// </summary>
        async Task<bool> IsChannelLiveAsync(string twitchId)
        {
            var route = $"{config.Config.BackendUrl}/api/v1/channel/{twitchId}/live";

            HttpRequestMessage request = new(HttpMethod.Get, route);
            HttpClient client = new HttpClient() { Timeout = TimeSpan.FromSeconds(5) };

            try
            {
                HttpResponseMessage response = await client.SendAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();
                    return bool.Parse(content);
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The checks run in this order: integration enabled, channel live, hub exists and channel
        /// not yet subscribed. Any failure sets the player as not enabled on the server and returns
        /// false without touching the connection.
        /// </summary>
        internal async Task<bool> SubscribeTwitchChannelAsync(string twitchId, Player? player = null)
        {
            //if Twitch support is disabled
            if (!config.Config.TwitchIntegrationEnabled)
            {
                player?.SetTwitchEnabledOnServer(false);
                return false;
            }

            //Check if their channel is live
            var isLive = await IsChannelLiveAsync(twitchId);
            if (!isLive)
            {
                player?.SetTwitchEnabledOnServer(false);
                return false;
            }

            //if we aren't connected or the channel is already subscribed
            if (ebsHubConnection is null || SubscribedChannels.Contains(twitchId))
            {
                player?.SetTwitchEnabledOnServer(false);
                return false;
            }

            try
            {
                //if the hub connection isn't connected, connect!
                if (!this.ConnectedToEBS())
                {
                    await ebsHubConnection.StartAsync();

                    //now that we are connected, setup the dataset listeners
                    this.InitializeDatasetListeners();
                }

                this.QueueSignalRMessage("SubscribeToTwitchChannel", new SubscribeTwitchChannelPayload() { ChannelId = twitchId });
                // The channel is recorded only after the subscribe message is queued. It is
                // actually sent on the next update tick.
                SubscribedChannels.Add(twitchId);
                player?.SetTwitchEnabledOnServer(true);

                return true;
            }
            catch (Exception ex)
            {
                Log.WriteErrorLineLocStr($"Failed to establish Twitch connection for user {player?.DisplayName ?? twitchId}.");
                Log.WriteException(ex);
                return false;
            }
        }

        private void OnUserLoggedOut(User user)
        {
            if (!user.TwitchId.IsSet())
                return;

            this.UnsubscribeFromTwitchChannel(user.TwitchId, user.Player);
        }

        /// <summary>
        /// Returns false without queuing anything when the channel was never subscribed.
        /// </summary>
        internal bool UnsubscribeFromTwitchChannel(string twitchId, Player? player = null)
        {
            //if we aren't connected or the channel hasn't been subscribed yet
            if (ebsHubConnection is null || !SubscribedChannels.Contains(twitchId))
            {
                player?.SetTwitchEnabledOnServer(false);
                return false;
            }

            this.QueueSignalRMessage("UnsubscribeFromTwitchChannel", new UnsubscribeTwitchChannelPayload() { ChannelId = twitchId });
            SubscribedChannels.Remove(twitchId);
            //if there are no more subscribed channels, tell the console that we want to disconnect
            markDisconnect = SubscribedChannels.Count == 0;
            player?.SetTwitchEnabledOnServer(false);

            return true;
        }
        #endregion

        #region Datasets
        private void InitializeDatasetListeners()
        {
            // Listeners are found by EBSDatasetListenerAttribute in this assembly and built
            // through a constructor that takes the plugin. Types that do not implement
            // IDatasetListener are skipped.
            Assembly? assembly = Assembly.GetExecutingAssembly();
            IEnumerable<Type> types = from t in assembly.GetTypesCached()
                                      where t.GetCustomAttributes(typeof(EBSDatasetListenerAttribute), inherit: false).Length > 0
                                      select t;

            foreach (Type type in types)
            {
                object? obj = Activator.CreateInstance(type, this);
                if (obj is not IDatasetListener listener)
                    continue;

                listener.Initialize();
                listener.ForceSend();

                datasetListeners.Add(listener);
            }
        }

        /// <summary>
        /// Resends all the datasets to the EBS
        /// </summary>
        public void ResendAllDatasets()
        {
            datasetListeners.ForEach(l => l.ForceSend());
        }

        private void NotifyListenersOfStreamer(User user)
        {
            datasetListeners.ForEach(l => l.StreamerConnected(user));
        }

        /// <summary>
        /// Listeners are shut down and then dropped, so the next connection start creates new ones.
        /// </summary>
        private void ShutdownDatasetListeners()
        {
            datasetListeners.ForEach(l => l.Shutdown());
            datasetListeners.Clear();
        }

        internal void QueueDatasetForUpdate(string datasetName, TwitchDataset data)
        {
            this.QueueDatasetUpdateData(datasetName, data.ToJson());
        }

        internal void QueueDatasetForUpdate(TwitchDataset data)
        {
            // The dataset name defaults to the runtime type name of the dataset.
            this.QueueDatasetForUpdate(data.GetType().Name, data);
        }

        internal void QueueDatasetForUpdate(string datasetName, List<TwitchDataset> data)
        {
            var collection = new TwitchDatasetCollection() { Collection = data };
            this.QueueDatasetUpdateData(datasetName, collection.ToJson());
        }

        /// <summary>
        /// Splits the serialized dataset into pieces of at most MaxMessageSize and wraps them in a
        /// Start, one Post per piece, then a Finish message, all queued as one group so they are
        /// sent back to back in that order. For example, a 25,000 character payload gives pieces of
        /// 10,240, 10,240 and 4,520, so five messages are queued.
        /// </summary>
        private void QueueDatasetUpdateData(string datasetName, string payloadData)
        {
            var chunks = payloadData.SplitToChunks(MaxMessageSize);

            var messages = new List<SignalRMessage>();
            var payload = new UpdateDatasetPayload() { DatasetName = datasetName };

            //create the EBS SignalR requests:
            messages.Add(CreateSignalRMessage("StartDatasetUpdateRequest", payload));

            foreach (var chunk in chunks)
            {
                messages.Add(CreateSignalRMessage("PostDatasetUpdateRequestData", new UpdateDatasetPayload() { DatasetName = datasetName, DatasetData = chunk }));
            }

            // The Finish message reuses the same payload object as Start, which carries only the
            // dataset name and no data.
            messages.Add(CreateSignalRMessage("FinishDatasetUpdateRequest", payload));

            this.QueueSignalRMessages(messages.ToArray());
        }
        #endregion

        #region Action Handling
        private void AddHandlersByReflection()
        {
            AddActionHandlers(ReflectionUtils.GetTypesWithAttribute<ActionHandlerAttribute>());
        }

        /// <summary>
        /// A method becomes a handler only if it has EBSActionAttribute, is static, and takes Guid
        /// then TwitchActionContext as its first two parameters. Any third parameter is used as the
        /// request model type, and parameters after that are ignored.
        /// </summary>
        private bool TryMakeActionHandler(MethodInfo method, out EBSActionHandler? handler)
        {
            handler = null;
            if (!ReflectionUtils.TryGetAttribute<EBSActionAttribute>(method, true, out EBSActionAttribute attribute))
                return false;

            string actionName = method.Name;
            if (!method.IsStatic)
            {
                Log.WriteErrorLineLoc($"Failed to add EBS action handler '{actionName}': Action handlers must be static.");
                return false;
            }

            ParameterInfo[] parameters = method.GetParameters();
            if (parameters.Length < 2)
            {
                Log.WriteErrorLineLoc($"Failed to add EBS action handler '{actionName}': Missing required parameters {nameof(System.Guid)} and {nameof(TwitchActionContext)}");
                return false;
            }

            ParameterInfo requestIdParam = parameters[0];
            ParameterInfo contextParam = parameters[1];

            if (requestIdParam.ParameterType != typeof(Guid))
            {
                Log.WriteErrorLineLoc($"Failed to add EBS action handler '{actionName}': Invalid first parameter '{requestIdParam.ParameterType}'. First parameter must be {nameof(Guid)}");
                return false;
            }
            if (contextParam.ParameterType != typeof(TwitchActionContext))
            {
                Log.WriteErrorLineLocStr($"Failed to add EBS action handler '{actionName}': Invalid second parameter '{contextParam.ParameterType}'. Second parameter must be {nameof(TwitchActionContext)}");
                return false;
            }

            Type? modelParameterType = parameters.Length > 2 ? parameters[2].ParameterType : null;

            handler = new EBSActionHandler()
            {
                Attribute = attribute,
                ActionName = actionName,
                Method = method,
                RequestModelType = modelParameterType
            };
            return true;
        }

        private void AddTypeActions(Type handlerType)
        {
            // GetMethods returns only public methods, so non-public methods in a handler type are
            // never registered, even with the attribute.
            var methods = handlerType.GetMethods();
            foreach (MethodInfo method in methods)
            {
                if (TryMakeActionHandler(method, out EBSActionHandler? handler) && handler != null)
                {
                    actionHandlers.Add(handler);
                }
            }
        }

        private void AddActionHandlers(IEnumerable<Type> handlerTypes)
        {
            foreach (Type type in handlerTypes)
            {
                AddTypeActions(type);
            }
        }

        /// <summary>
        /// Every action produces at most one response. Exceptions from lookup, deserialization or
        /// the handler become an error response, and that response is sent only while connected,
        /// otherwise it is dropped.
        /// </summary>
        public async Task ReceiveTwitchActionAsync(TwitchActionContext context, Guid requestId, string actionName, string actionData)
        {
            TwitchActionResponse? response = null;
            try
            {
                response = await InvokeTwitchActionHandlerAsync(context, requestId, actionName, actionData);
            }
            catch (Exception ex)
            {
                response = TwitchActionResponse.FromException(requestId, ex);
            }

            if (response is not null)
            {
                if (!response.Success)
                {
                    Log.WriteErrorLineLocStr(response.ErrorMessage);
                }

                // send the response back to the EBS
                if (ebsHubConnection is not null && this.ConnectedToEBS())
                    await ebsHubConnection.SendAsync("TwitchActionCallbackAsync", response);
            }
        }

        public async Task<TwitchActionResponse> InvokeTwitchActionHandlerAsync(TwitchActionContext context, Guid requestId, string actionName, string actionData)
        {
            //find the user this action originated from.
            User? user = UserManager.TwitchUsers.FirstOrDefault(user => user.TwitchId == context.OriginChannelId);
            if (user is null)
            {
                return TwitchActionResponse.Error(requestId, $"Streamer is no longer playing on this server.");
            }

            // we are using an allowlist
            var allowList = this.config.Config.AllowList;
            // The allow list is enforced only when it exists and has at least one entry. A null or
            // empty list lets every streamer's actions through.
            if (allowList != null && !allowList.Contains(user) && allowList.Collection.Count > 0)
            {
                return TwitchActionResponse.Error(requestId, $"Twitch channel is not allowed to interact with this server.");
            }

            // Lookup is by method name, and the first registered match wins when two handler types
            // declare the same name.
            EBSActionHandler? handler = actionHandlers.FirstOrDefault(h => h.ActionName == actionName);
            if (handler == null)
            {
                return TwitchActionResponse.Error(requestId, $"Received unknown action handler from Twitch EBS server: {actionName}");
            }

            // parameters are (Guid requestId, TwitchActionContext context, T Model)
            List<object?> parameters = new() { requestId, context };

            // determine if we are processing a request with a method parameter
            if (handler.RequestModelType != null)
            {
                // The model is deserialized into the handler's declared third parameter type. A
                // malformed actionData throws here, and ReceiveTwitchActionAsync turns that into
                // an error response.
                var rmodel = JsonConvert.DeserializeObject(actionData, handler.RequestModelType);
                parameters.Add(rmodel);
            }

            // Handlers are static, so the invoke target is null.
            dynamic? result = handler.Method?.Invoke(null, parameters.ToArray());
            dynamic? resultObject = null;

            // get the task result (if applicable)
            if (result is Task task)
            {
                await task;
                if (handler.HasReturnModel)
                    resultObject = task.GetType().GetProperty("Result")?.GetValue(task);
            }

            // A handler that returns its own TwitchActionResponse gets it passed through
            // unchanged. Any other result, including null, is serialized into a success response.
            if (resultObject is TwitchActionResponse response)
            {
                return response;
            }

            return new TwitchActionResponse()
            {
                RequestId = requestId,
                ResponsePayload = JsonConvert.SerializeObject(resultObject)
            };
        }

        #endregion

        #region Settlement Associations
        /// <summary>
        /// Associates a user with an Eco settlement for event feed purposes
        /// </summary>
        /// <param name="user">The eco User you are associating with the settlement</param>
        /// <param name="settlement">The eco Settlement you are associating the user with</param>
        public async Task<bool> AssociateUserWithSettlementAsync(User user, Settlement settlement)
        {
            if (user == null || settlement == null)
            {
                return false;
            }

            // An association is stored only for a user with a Twitch id whose channel is currently
            // subscribed.
            if (string.IsNullOrEmpty(user.TwitchId) || !SubscribedChannels.Contains(user.TwitchId))
            {
                return false;
            }

            if (!UserToSettlementMap.TryGetValue(user, out var _))
            {
                UserToSettlementMap.TryAdd(user, new ThreadSafeList<Settlement>());
            }

            // Each settlement is kept once per user. The full current list is sent each time, so
            // the EBS receives the complete set of ids and not just the change.
            if (!UserToSettlementMap[user].Contains(settlement))
            {
                UserToSettlementMap[user].Add(settlement);
            }

            var channelSettlementPayload = new TwitchChannelSettlementPayload()
            {
                ChannelId = user.TwitchId,
                SettlementIds = UserToSettlementMap[user].Select(s => s.Id).ToList(),
            };

            // send the settlement ids to the EBS
            await this.ebsHubConnection.SendAsync("SetTwitchChannelSettlements", channelSettlementPayload);
            return true;
        }

        /// <summary>
        /// Associates a user with an Eco settlement for event feed purposes
        /// </summary>
        /// <param name="user">The eco User you are associating with the settlement</param>
        /// <param name="settlement">The eco Settlement you are associating the user with</param>
        public bool AssociateUserWithSettlement(User user, Settlement settlement)
        {
            //Recommended to call & await the AssociateUserWithSettlementAsync method instead so you can handle this asynchronously
            return AssociateUserWithSettlementAsync(user, settlement).Result;
        }

        /// <summary>
        /// Removes all existing settlement associations with a user since they have disconnected from Twitch
        /// </summary>
        /// <param name="user">The eco User you are removing the settlement associations with</param>
        public async Task RemoveUserSettlementAssociationsAsync(User user)
        {
            if (user == null)
            {
                return;
            }

            // Entries are removed from the map, and an empty id list is always sent afterwards,
            // even for a user who had no entry.
            if (UserToSettlementMap.ContainsKey(user))
            {
                UserToSettlementMap.Remove(user, out var _);
            }

            var channelSettlementPayload = new TwitchChannelSettlementPayload() { ChannelId = user.TwitchId, SettlementIds = new List<int>() };

            // send the settlement ids to the EBS
            await this.ebsHubConnection.SendAsync("SetTwitchChannelSettlements", channelSettlementPayload);
        }


        /// <summary>
        /// Removes all existing settlement associations with a user since they have disconnected from Twitch
        /// </summary>
        /// <param name="user">The eco User you are removing the settlement associations with</param>
        public void RemoveUserSettlementsAssociation(User user)
        {
            //Recommended to call & await the RemoveUserSettlementAssociationsAsync method instead so you can handle this asynchronously
            RemoveUserSettlementAssociationsAsync(user).Wait();
        }

        /// <summary>
        /// Removes all the settlement associations with a user for the specified settlements
        /// </summary>
        /// <param name="settlement">The eco Settlement you are removing the user association with</param>
        /// <param name="users">The eco Users you are associating with the settlement</param>
        public async Task RemoveUserSettlementAssociationAsync(Settlement settlement, IEnumerable<User> users)
        {
            foreach (var user in users)
            {
                // Users without any association are skipped and cause no message. A user who has
                // entries gets their remaining list sent, even when this settlement was not among
                // them.
                if (UserToSettlementMap.ContainsKey(user))
                {
                    if (UserToSettlementMap[user].Contains(settlement))
                    {
                        UserToSettlementMap[user].Remove(settlement);
                    }

                    var channelSettlementPayload = new TwitchChannelSettlementPayload() { ChannelId = user.TwitchId, SettlementIds = UserToSettlementMap[user].Select(s => s.Id).ToList() };

                    // send the settlement ids to the EBS
                    await this.ebsHubConnection.SendAsync("SetTwitchChannelSettlements", channelSettlementPayload);
                }
            }
        }

        /// <summary>
        /// Removes all the settlement associations with a user for the specified settlements
        /// </summary>
        /// <param name="settlement">The eco Settlement you are removing the user association with</param>
        /// <param name="users">The eco Users you are associating with the settlement</param>
        public void RemoveUserSettlementAssociation(Settlement settlement, IEnumerable<User> users)
        {
            //Recommended to call & await the RemoveUserSettlementAssociationAsync method instead so you can handle this asynchronously
            RemoveUserSettlementAssociationAsync(settlement, users).Wait();
        }

        /// <summary>
        /// Checks to see if a settlement association exists for a user
        /// </summary>
        /// <param name="user">The eco User you are checking the settlement associations with</param>
        /// <param name="settlement">The eco Settlement for the user that you wish to check</param>
        public bool IsUserAssociated(User user, Settlement settlement)
        {
            if (UserToSettlementMap.TryGetValue(user, out var settlements))
            {
                return settlements.Contains(settlement);
            }

            return false;
        }

        /// <summary>
        /// Gets a list of settlements that the user has been associated with
        /// </summary>
        /// <param name="user">The eco User you are getting the settlement associations with</param>
        public IEnumerable<Settlement> GetAssociatedSettlementsForUser(User user)
        {
            if (UserToSettlementMap.TryGetValue(user, out var settlements))
            {
                return settlements;
            }

            // An unknown user gets a new empty list, which never changes the map.
            return new ThreadSafeList<Settlement>();
        }
        #endregion

    }
}
