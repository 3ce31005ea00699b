namespace Eco.Example
{
    using System;
    using System.Collections.Generic;
    using Eco.UmlCodeAttributes;

    /// <summary>The example's object space: its model is the Shop package.</summary>
    [EcoSpace("Shop")]
    [EcoSpacePackage(typeof(ShopPackage))]
    public class ShopSpace
    {
    }

    /// <summary>The Shop package: customers and their orders.</summary>
    [UmlElement("Package", Id = "shop")]
    [UmlMetaAttribute("ownedElement", typeof(Customer))]
    [UmlMetaAttribute("ownedElement", typeof(Order))]
    public class ShopPackage
    {
        /// <summary>A customer places any number of orders; an order belongs to at most one customer.</summary>
        [UmlElement("Association", Id = "customer-orders")]
        public class CustomerOrders
        {
        }
    }

    /// <summary>A customer.</summary>
    [UmlElement(Id = "customer")]
    public class Customer : ShopObject
    {
        /// <summary>The object of a customer in the space.</summary>
        public Customer(Eco.ObjectImplementation.IContent content) : base(content)
        {
        }

        /// <summary>The customer's name.</summary>
        [UmlElement(Index = 0)]
        [UmlTaggedValue("Eco.Length", "40")]
        public string Name { get; set; }

        /// <summary>When the customer first ordered.</summary>
        [UmlElement(Index = 1)]
        public DateTime Since { get; set; }

        /// <summary>The customer's orders.</summary>
        [UmlElement(Index = 2)]
        [UmlMetaAttribute("association", typeof(ShopPackage.CustomerOrders), Index = 0)]
        [UmlMetaAttribute("multiplicity", "0..*")]
        [UmlTaggedValue("Eco.Ordered", "true")]
        public IList<Order> Orders { get; set; }

        /// <summary>Number of orders, computed by OCL.</summary>
        [UmlElement(Index = 3)]
        [UmlTaggedValue("Eco.DerivationOCL", "self.Orders->size")]
        public int OrderCount { get; set; }
    }

    /// <summary>An order: opened, then paid once its total is positive, then shipped.</summary>
    [UmlElement(Id = "order")]
    [UmlMetaAttribute("constraint", "HasNumber=self.Number > 0")]
    [StateMachine(@"<StateMachine Name=""Order"" StateAttribute=""State"">
  <Vertexes>
    <Vertex Kind=""VertexKindInitialState"" Name=""Start"" />
    <Vertex Kind=""VertexKindState"" Name=""Open"" />
    <Vertex Kind=""VertexKindState"" Name=""Paid"" />
    <Vertex Kind=""VertexKindFinalState"" Name=""Shipped"" />
  </Vertexes>
  <Transitions>
    <Transition Source=""Start"" Target=""Open"" />
    <Transition Source=""Open"" Target=""Paid"" Trigger=""Pay"">
      <Guard>self.Total &gt; 0</Guard>
      <Effect>self.PaidOn := #2026-12-14 12:00#</Effect>
    </Transition>
    <Transition Source=""Paid"" Target=""Shipped"" Trigger=""Ship"" />
  </Transitions>
</StateMachine>")]
    public class Order : ShopObject
    {
        /// <summary>The object of an order in the space.</summary>
        public Order(Eco.ObjectImplementation.IContent content) : base(content)
        {
        }

        /// <summary>The order number.</summary>
        [UmlElement(Index = 0)]
        public int Number { get; set; }

        /// <summary>The amount to pay.</summary>
        [UmlElement(Index = 1)]
        public decimal Total { get; set; }

        /// <summary>When the order was paid, if it was.</summary>
        [UmlElement(Index = 2)]
        public DateTime? PaidOn { get; set; }

        /// <summary>The state of the order's state machine.</summary>
        [UmlElement(Index = 3)]
        [UmlTaggedValue("Eco.IsStateAttribute", "true")]
        public string State { get; set; }

        /// <summary>The customer who placed the order.</summary>
        [UmlElement(Index = 4)]
        [UmlMetaAttribute("association", typeof(ShopPackage.CustomerOrders), Index = 1)]
        [UmlMetaAttribute("multiplicity", "0..1")]
        [UmlMetaAttribute("aggregation", Eco.UmlRt.AggregationKind.Composite)]
        public Customer Customer { get; set; }

        /// <summary>How soon the order is wanted.</summary>
        [UmlElement(Index = 5)]
        public Priority Priority { get; set; }

        /// <summary>Pays the order.</summary>
        [UmlElement]
        [UmlTaggedValue("Eco.IsTrigger", "true")]
        public void Pay()
        {
        }

        /// <summary>Ships a paid order.</summary>
        [UmlElement]
        [UmlTaggedValue("Eco.IsTrigger", "true")]
        public void Ship()
        {
        }
    }
}
