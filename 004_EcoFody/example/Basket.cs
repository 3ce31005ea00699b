using Eco.Core.Controller;
using Eco.Shared.Networking;
using Eco.Shared.View;

namespace Eco.Fody.Example
{
    /// <summary>
    /// A basket of fruit with cached totals and view-synced properties.
    /// </summary>
    public class Basket
    {
        private int totalComputations;
        private int summaryComputations;

        /// <summary>
        /// Apples in the basket; synced with a cached BSON companion.
        /// </summary>
        [Eco(Flags = SyncFlags.Cached)]
        public int Apples { get; set; }

        /// <summary>
        /// Pears in the basket.
        /// </summary>
        public int Pears { get; set; }

        /// <summary>
        /// The basket's label; synced with a cached BSON companion.
        /// </summary>
        [SyncToView(SyncFlags.Cached)]
        public string Label { get; set; }

        /// <summary>
        /// How many times the getter of <see cref="Total"/> ran its body.
        /// </summary>
        public int TotalComputations => this.totalComputations;

        /// <summary>
        /// How many times the getter of <see cref="Summary"/> ran its body.
        /// </summary>
        public int SummaryComputations => this.summaryComputations;

        /// <summary>
        /// All fruit; the weaver keeps the result until Apples or Pears is set.
        /// </summary>
        [Cached]
        public int Total
        {
            get
            {
                this.totalComputations++;
                return this.Apples + this.Pears;
            }
        }

        /// <summary>
        /// Label and total; kept until Label, Apples or Pears is set.
        /// </summary>
        [Cached]
        public string Summary
        {
            get
            {
                this.summaryComputations++;
                return $"{this.Label}: {this.Total} fruit";
            }
        }
    }
}
