/*
 * Builds the design-time type system for an ECO space type and a service provider that exposes it
 * along with OCL, persistence-OCL, action-language and variable-factory services. All of the setup
 * happens in the constructor.
 */
namespace Eco
{
  using System;
  using Borland.Delphi;
  using Eco.Framework;
  using Eco.Internal;
  using Eco.ObjectRepresentation;
  using Eco.Ocl.Support;
  using Eco.UmlRt;
  using Eco.Services;

  [Borland.Delphi.TUnitNameAttribute("Eco.AbstractEcoSpace")]
  public class TypeSystemServiceImpl : Eco.Services.ITypeSystemService
  {
    private Eco.UmlRt.IEcoTypeSystem fTypeSystem;
    private Eco.Services.IOclService fStaticOclService;
    /// <summary>
    /// Returned by get_StaticEcoServices as the registry of services built in the constructor.
    /// </summary>
    private Eco.Framework.EcoServiceProvider fServiceProvider;

    public IEcoTypeSystem get_TypeSystem()
    {
      IEcoTypeSystem Result;
      Result = fTypeSystem;
      return Result;
    }

    public IEcoServiceProvider get_StaticEcoServices()
    {
      IEcoServiceProvider Result;
      Result = fServiceProvider;
      return Result;
    }

    IEcoTypeSystem ITypeSystemService.TypeSystem => get_TypeSystem();

    /// <summary>
    /// Derives the type system from the given type by reflection, then builds each service on top
    /// of that type system.
    /// </summary>
    public TypeSystemServiceImpl(System.Type ecoSpaceType)
    {
      ReflectionReader reflectionConvertor;
      VariableFactoryServiceImpl varFactory;
      reflectionConvertor = new ReflectionReader();
      fTypeSystem = reflectionConvertor.Convert(ecoSpaceType);
      fServiceProvider = new EcoServiceProvider();
      fStaticOclService = new TBoldOclService(fTypeSystem);
      // The cast works because fStaticOclService was just created as a TBoldOclService; the action
      // service below shares that same OCL instance.
      IOclPsService oclPsService = new TBoldOclPsService(fTypeSystem, (TBoldOclService)fStaticOclService);
      IActionLanguageService actionlService = new TBoldActionService(fTypeSystem, (TBoldOclService)fStaticOclService);
      varFactory = new VariableFactoryServiceImpl(fTypeSystem);
      // Custom OCL operations are installed into the shared OCL and action services before any
      // service is registered.
      EcoOclOperationAttribute.InstallCustomOperations(ecoSpaceType, fStaticOclService, actionlService, fTypeSystem, false);
      // Registers this instance itself, so looking up ITypeSystemService in the provider returns
      // this object.
      fServiceProvider.RegisterEcoService(typeof(ITypeSystemService), this);
      fServiceProvider.RegisterEcoService(typeof(IOclTypeService), fStaticOclService);
      fServiceProvider.RegisterEcoService(typeof(IOclPsTypeService), oclPsService);
      fServiceProvider.RegisterEcoService(typeof(IActionLanguageTypeService), actionlService);
      fServiceProvider.RegisterEcoService(typeof(IVariableFactoryService), varFactory);
    }
  }
}
