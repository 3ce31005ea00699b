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
            // One shared descriptor is created when this class is first used, before the handler
            // class's own static constructor is forced to run.
            SharedInstance = new HandlerClassInfo();
            // Running the handler class's static constructor here means its static initialisation
            // has completed by the time this descriptor is in use, even when no handler instance
            // has been created yet.
            RuntimeHelpers.RunClassConstructor(typeof(TBoldFetchedBlockHandler).TypeHandle);
         }
         public HandlerClassInfo()
         {
            FInstanceTypeHandle = typeof(TBoldFetchedBlockHandler).TypeHandle;
         }
         /// <summary>
         /// Each call returns a new handler, never a cached one.
         /// </summary>
         public virtual System.Object CreateInstance()
         {
            TBoldFetchedBlockHandler instance;
            instance = new TBoldFetchedBlockHandler();
            return instance;
         }
      }
      #endregion Generated constructors
   }
}
