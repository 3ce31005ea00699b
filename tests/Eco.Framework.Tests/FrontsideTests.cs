/*
 * Declares a small two-class model through nested attributed classes: Team with an ordered multi
 * link Players, and Player with Name and a single link Team, both ends naming the TeamPlayers
 * association. The test reads that model, creates one object of each class in a cache, and works
 * on them only through IObjectInstance properties. It checks that a link set at the player's end
 * shows in the team's list, and that a value of the wrong type is refused.
 */
namespace Eco.Framework.Tests
{
    using System;
    using System.Collections.Generic;
    using Eco.Cache;
    using Eco.Framework;
    using Eco.Internal;
    using Eco.ObjectImplementation;
    using Eco.ObjectRepresentation;
    using Eco.Services;
    using Eco.UmlCodeAttributes;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;
    using Xunit;

    /// <summary>Objects are read and written through their properties; links agree at both ends.</summary>
    public class FrontsideTests
    {
        /// <summary>
        /// The reader starts from this class and finds the package through EcoSpacePackage.
        /// </summary>
        [EcoSpacePackage(typeof(TeamPackage))]
        public class TeamSpace
        {
        }

        /// <summary>
        /// The package lists its classes through ownedElement meta attributes; the association
        /// class is nested inside it.
        /// </summary>
        [UmlElement("Package")]
        [UmlMetaAttribute("ownedElement", typeof(Team))]
        [UmlMetaAttribute("ownedElement", typeof(Player))]
        public class TeamPackage
        {
            /// <summary>
            /// Has no members; both link properties refer to it by type, Players with Index 0 and
            /// Player.Team with Index 1.
            /// </summary>
            [UmlElement("Association")]
            public class TeamPlayers
            {
            }
        }

        /// <summary>The object code the framework makes for each team; it forwards members to its content.</summary>
        public class Frontend : ILoopBack
        {
            private readonly IContent content;

            public Frontend(IContent content)
            {
                this.content = content;
            }

            /// <summary>
            /// Member access by index is handed straight to the content, so the frontend holds no
            /// values of its own.
            /// </summary>
            public object get_MemberByIndex(int index) => content.get_MemberByIndex(index);

            public void set_MemberByIndex(int index, object value) => content.set_MemberByIndex(index, value);

            public IObject AsIObject() => content.AsIObject();
        }

        [UmlElement]
        public class Team : Frontend
        {
            public Team(IContent content) : base(content)
            {
            }

            /// <summary>
            /// Index 0 on UmlElement is the member's place in the class; the Index on the
            /// association attribute picks the end.
            /// </summary>
            [UmlElement(Index = 0)]
            [UmlMetaAttribute("association", typeof(TeamPackage.TeamPlayers), Index = 0)]
            [UmlMetaAttribute("multiplicity", "0..*")]
            [UmlTaggedValue("Eco.Ordered", "true")]
            public IList<Player> Players { get; set; }
        }

        [UmlElement]
        public class Player : Frontend
        {
            public Player(IContent content) : base(content)
            {
            }

            [UmlElement(Index = 0)]
            public string Name { get; set; }

            [UmlElement(Index = 1)]
            [UmlMetaAttribute("association", typeof(TeamPackage.TeamPlayers), Index = 1)]
            public Team Team { get; set; }
        }

        [Fact]
        public void LinkSetAtOneEndShowsAtTheOtherAndWrongTypeIsRefused()
        {
            EcoTypeSystem model = new ReflectionReader().Convert(typeof(TeamSpace));
            // An empty error list shows that the attributes above formed a consistent model before
            // any object is made.
            Assert.Empty(model.Errors);
            var services = new EcoServiceProvider();
            services.RegisterEcoService(typeof(IAutoSubscriptionService), new AutoSubscriptionServiceImpl());
            services.RegisterEcoService(typeof(IVariableFactoryService), new VariableFactoryServiceImpl(model));
            var factory = new DefaultLocatorFactoryImpl();
            var cache = new CacheImpl(model, model.TopSortedClasses, factory.CreateLocator);
            factory.Owner = new DefaultFrontsidePolicy(cache, model, services);
            IObjectInstance team = NewObject(cache, (IClass)model.GetClassifierByType(typeof(Team)));
            IObjectInstance player = NewObject(cache, (IClass)model.GetClassifierByType(typeof(Player)));

            // Only the player's single end is set; the assertions below read the team's list to
            // see the other end.
            player.Properties["Team"].AsObject = team.AsObject;
            player.Properties["Name"].AsObject = "Ann";

            var players = (IObjectList)team.Properties["Players"];
            Assert.Equal(1, players.Count);
            Assert.Same(player, players[0]);
            Assert.Equal("Ann", player.Properties["Name"].AsObject);
            // Record.Exception captures the failure so that both its type and its message can be
            // checked.
            Exception refused = Record.Exception(() => player.Properties["Name"].AsObject = 5);
            Assert.IsType<InvalidOperationException>(refused);
            Assert.Contains("sIncompatibleTypesInSetAsObject", refused.Message);
        }

        /// <summary>
        /// The same locator object is cast to IContent and to IObjectInstance. LoopbackValid is
        /// called on it before it is returned.
        /// </summary>
        private static IObjectInstance NewObject(ICache cache, IClass umlClass)
        {
            Locator locator = cache.CreateNewObject(umlClass);
            ((IContent)locator).LoopbackValid();
            return (IObjectInstance)locator;
        }
    }
}
