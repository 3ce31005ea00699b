/*
 * Collects the chat commands that carry a CITestAttribute into a name-to-method table once, at
 * construction, and serves that table whole or filtered to a single name. Commands that need a
 * client are kept only when the clientActive flag is on the command line.
 */
using System;
using System.Collections.Generic;
using Eco.Gameplay.Systems.Messaging.Chat;
using Eco.Shared.IoC;
using Eco.Shared.Utils;
using Eco.Core.Tests;
using System.Linq;
using System.Reflection;

namespace Eco.IntegrationTests.Framework
{
    public class ChatTestList
    {
        private Dictionary<string, MethodInfo> tests = new Dictionary<string, MethodInfo>();

        public ChatTestList()
        {
            var chatCommands = ServiceHolder<IChatManager>.Obj.GetAllCommands();
            var clientActive = CommandLine.GetValuelessArg("clientActive");
            foreach (var command in chatCommands)
            {
                var atr = command.Method.Attribute<CITestAttribute>(true);
                // Parent and command names join with no separator, e.g. parent "test" and name
                // "all" give "testall"; a repeated key makes Dictionary.Add throw.
                var name = command.ParentName != null ? command.ParentName + command.Name : command.Name;

                if (atr != null)
                {
                    if (atr.NeedsClient == false)
                        tests.Add(name, command.Method);
                    else if (atr.NeedsClient && clientActive)
                        tests.Add(name, command.Method);
                }
            }
        }

        public Dictionary<string, MethodInfo> GetTests()
        {
            return tests;
        }

        public Dictionary<string, MethodInfo> GetTest(string name)
        {
            return tests.Where(t => t.Key == name).ToDictionary(t => t.Key, t => t.Value);
        }
    }
}
