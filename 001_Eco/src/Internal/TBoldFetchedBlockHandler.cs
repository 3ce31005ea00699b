/*
 * Copies fetched object data from a datablock into the ICache held in Cache, which activation
 * requires to be set. ApplyDataBlock goes through every object's contents in the block. For each
 * one it ensures a locator for the object id, then records the existence state and timestamp. It
 * then stores each member the block holds, matched by index to the class's structural features.
 * Ids and association ends go through ToCacheValue so that links point at cache locators.
 */
namespace Eco.Internal
{
   #region Import(Borland.Delphi.Classes.pas)
   using Borland.Delphi;
   #endregion Import(Borland.Delphi.Classes.pas)
   #region Import(Eco.Framework.pas)
   using Eco.Framework;
   #endregion Import(Eco.Framework.pas)
   #region Import(Eco.Internal.CoreGate.pas)
   using Eco.Internal.CoreGate;
   #endregion Import(Eco.Internal.CoreGate.pas)
   #region Import(System.pas)
   using System;
   using System.Runtime.CompilerServices;
   using System.Runtime.InteropServices;
   #endregion Import(System.pas)
   
   [TUnitName("Eco.Internal.FetchHandler")]
   public partial class TBoldFetchedBlockHandler : EcoSpacePart, IDefaultFetchHandlerImpl, IFetchHandler
   {
      #region Generated constructors
      
      [ComVisible(false)][CLSCompliant(false)]
      public partial class HandlerClassInfo : Borland.Delphi.ClassHandle
      {
         static HandlerClassInfo()
         {
            // SharedInstance is assigned first, and then the handler's own class constructor is
            // forced to run, so its static setup has happened before this reference is used.
            SharedInstance = new HandlerClassInfo();
            RuntimeHelpers.RunClassConstructor(typeof(TBoldFetchedBlockHandler).TypeHandle);
         }
         public HandlerClassInfo()
         {
            FInstanceTypeHandle = typeof(TBoldFetchedBlockHandler).TypeHandle;
         }
         public virtual System.Object CreateInstance()
         {
            TBoldFetchedBlockHandler instance;
            instance = new TBoldFetchedBlockHandler();
            return instance;
         }

         /// <summary>The shared class reference.</summary>
         public static HandlerClassInfo SharedInstance;
      }
      #endregion Generated constructors

      /// <summary>The cache the fetched values go to.</summary>
      public Eco.Cache.ICache Cache { get; set; }
      /// <summary>Checks that the cache is set.</summary>
      protected override void DoActivate()
      {
         // Activation insists on Cache because ApplyDataBlock and ToCacheValue call it for every
         // object.
         EnsurePropertySet(Cache, "Cache");
      }
      /// <summary>
      /// Puts each fetched object into the cache: its existence, timestamp and every member the
      /// block holds, as its fetched value (links given as ids become the cache's locators).
      /// </summary>
      public void ApplyDataBlock(Eco.DataRepresentation.Datablock datablock)
      {
         foreach (Eco.DataRepresentation.ObjectContents contents in datablock.AllContents)
         {
            Eco.Cache.Locator locator = Cache.GetEnsuredLocatorById(contents.ObjectId);
            Cache.SetExistenceState(locator, contents.ExistenceState == Eco.DataRepresentation.ExistenceState.esDeleted ? Eco.Cache.ExistenceState.Deleted : Eco.Cache.ExistenceState.ActuallyExists);
            Cache.SetTimestamp(locator, contents.Timestamp);
            Eco.UmlRt.IStructuralFeatureCollection features = Cache.GetUmlClass(locator).AllStructuralFeatures;
            // Member index i is taken to be the same as the feature index in
            // AllStructuralFeatures. Features the block has no member for keep whatever value the
            // cache already holds.
            for (int i = 0; i < features.Count; i++)
            {
               if (contents.HasMember(i))
               {
                  Cache.SetFetchedValue(locator, features[i], ToCacheValue(contents.GetMember(i)));
               }
            }
            // An object with local edits stays Modified, so a fetch does not make unsaved changes
            // look stored. Every other object becomes Current.
            if (Cache.GetPersistenceState(locator) != Eco.Cache.PersistenceState.Modified)
            {
               Cache.SetPersistenceState(locator, Eco.Cache.PersistenceState.Current);
            }
         }
      }
      private object ToCacheValue(object value)
      {
         if (value is Eco.DataRepresentation.ObjectId id)
         {
            return Cache.GetEnsuredLocatorById(id);
         }
         if (value is Eco.DataRepresentation.SingleAssociationEnd single)
         {
            // An end with a null id gives a null link rather than a locator.
            return single.Id == null ? null : Cache.GetEnsuredLocatorById(single.Id);
         }
         if (value is Eco.DataRepresentation.MultiAssociationEnd multi)
         {
            return ToCacheValue(multi.Ids);
         }
         // Strings and byte arrays are enumerable but are single values, so they are excluded
         // here. Other sequences are converted item by item through this same method. For example,
         // a list of two ObjectIds becomes an ArrayList of two locators.
         if (value is System.Collections.IEnumerable ids && !(value is string) && !(value is byte[]))
         {
            var locators = new System.Collections.ArrayList();
            foreach (object item in ids)
            {
               locators.Add(ToCacheValue(item));
            }
            return locators;
         }
         // Any other value, such as a number, is stored as it is.
         return value;
      }
   }
}
