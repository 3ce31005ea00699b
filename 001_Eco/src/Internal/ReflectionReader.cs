/*
 * Builds an EcoTypeSystem model by reflection over attributed .NET types, starting either from an
 * EcoSpace type or from a list of package types. Conversion runs in two phases. First, a recursive
 * read creates packages, classes, associations, attributes, association ends and methods from
 * custom attributes, caching each converted Type in hashtables and queuing anything that can only
 * be finished later. Then DoConvert drains those queues in a fixed order: it binds associations
 * named by string, adds missing association ends, checks package membership, builds method
 * parameters, reads state machines and installs type converters. A public Convert must set
 * fEcoTypeSystem before any of this runs, and exceptions from the read are reported through
 * InitializationError instead of propagating.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using Eco.UmlRt;
using Eco.UmlRt.Impl;
using Eco.UmlCodeAttributes;
using Eco.Support;

namespace Eco.Internal
{
  /// <summary>
  /// Each Convert call replaces fEcoTypeSystem and DoConvert recreates every work list, so one
  /// instance only holds the state of its latest conversion.
  /// </summary>
  public class ReflectionReader
  {
    /// <summary>
    /// Maps each converted CLR Type to its ClassData; ReadPackage marks these entries
    /// FoundInPackage, and DoConvert checks that flag and reads state machines from these entries
    /// at the end.
    /// </summary>
    private Hashtable fClassByType;
    /// <summary>
    /// Maps each association or association class Type to the UmlAssociation created for it,
    /// whether it was reached through a package or on demand from a reference.
    /// </summary>
    private Hashtable fAssociationByType;
    /// <summary>
    /// Types of associations and association classes reached as package members, compared with
    /// fAssociationByType to find associations that no package includes.
    /// </summary>
    private ArrayList fPackageAssociations;
    /// <summary>
    /// AssociationLink entries for ends whose association meta attribute is a name string; they are
    /// bound by name only after every package has been read.
    /// </summary>
    private ArrayList fUnresolvedAssociationEnds;
    /// <summary>
    /// Nested association end types that become non-navigable ends; they are processed after named
    /// ends are bound, because the owner class is taken from an end that already exists.
    /// </summary>
    private ArrayList fUnresolvedNonNaviagableAssociationEnds;
    /// <summary>
    /// AssociationClassLink entries for classes that name their association by string, bound in
    /// DoConvert once all associations exist.
    /// </summary>
    private ArrayList fUnresolvedAssociationClasses;
    /// <summary>
    /// Methods whose parameters are built only after all classes are converted, so ResolveType can
    /// find every model class among the parameter types.
    /// </summary>
    private ArrayList fMethodsToScanForParameters;
    private ArrayList fStateMachineLinks;
    /// <summary>
    /// The model under construction; methods without a type system parameter work on this one.
    /// </summary>
    private EcoTypeSystem fEcoTypeSystem;

    /// <summary>
    /// An explicit HasUserCode tagged value decides first. Otherwise, members marked
    /// EcoAutoMaintained have no user code, and anything else counts as user code when the type
    /// declares a property named "_" plus the member name, e.g. Name with a property _Name gives
    /// true.
    /// </summary>
    bool CheckHasUserCode(Type t, String memberName, CustomAttributeCracker Attributes) {
      foreach(UmlTaggedValueAttribute tgv in Attributes.TaggedValues)
        if (tgv.Tag == EcoTaggedValues.HasUserCode.Tag) 
          return UmlTaggedValues.AsBool(tgv.Value);

      if (Attributes.EcoAutoMaintained) 
        return false;

      return t.GetProperty("_" + memberName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) != null;
    }

    /// <summary>
    /// Returns null for types not converted yet, because the Hashtable indexer yields null for a
    /// missing key.
    /// </summary>
    ClassData GetClassDataByType(Type Type_) {
      ClassData result;
      result = (ClassData) (this.fClassByType[Type_]);
      return result;
    }

    /// <summary>
    /// The as cast yields null both for unknown types and for entries that are not associations.
    /// </summary>
    UmlAssociation GetAssociationByType(Type Type_) {
      UmlAssociation result;
      result = (this.fAssociationByType[Type_] as UmlAssociation);
      return result;
    }

    /// <summary>
    /// Creates a Package named after the type and walks its ownedElement meta attributes.
    /// Subpackages are reused by name from AllPackages or read recursively; any other element is
    /// converted as a class and marked as found in a package. RegionDefinitions tagged values are
    /// appended to the type system's value. Public nested types then go to EnsureElement so that
    /// associations and association ends declared inside the package are picked up.
    /// </summary>
    Package ReadPackage(Type Pkg, EcoTypeSystem SystemTypeInfo) {
      Package result;
      result = new Package(Pkg.Name, SystemTypeInfo);
      CustomAttributeCracker Attributes = new CustomAttributeCracker(Pkg);

      if (Attributes.UmlElement != null)
        result.Id = Attributes.UmlElement.Id;
      foreach (UmlMetaAttributeAttribute metaAttribute in Attributes.MetaAttributes) {
        if (metaAttribute.Name == "ownedElement") {
          // An ownedElement must carry a Type; a null or any other value aborts the whole read.
          if ((metaAttribute.Value == null) || !(metaAttribute.Value is Type))
            throw new InvalidOperationException(
                  String.Format(System.Globalization.CultureInfo.CurrentCulture, 
                  Eco.Internal.Units.BoldHandlesConst.sInvalidOwnedElementAttribute, 
                  Pkg.Name));
          
          Type elementType = (Type) metaAttribute.Value;
          CustomAttributeCracker elementAttributes = new CustomAttributeCracker(elementType);
          // Subpackages are matched by simple type name, so package types with the same Name in
          // different namespaces resolve to one Package.
          if (elementAttributes.UmlElement.MetaType == "Package") {
            Package elementPkg = (Package)SystemTypeInfo.AllPackages.GetItemByName(elementType.Name);
            if(elementPkg == null)              
              elementPkg = ReadPackage(elementType, SystemTypeInfo);
            result.AddPackage(elementPkg);
          }
          else {
            // GetClassData returns null for a type without a UmlElement attribute, and that case
            // is reported as a type that is not a model class.
            ClassData classData = GetClassData(elementType, SystemTypeInfo, elementAttributes);
            if (classData == null)
              throw new InvalidOperationException(String.Format(System.Globalization.CultureInfo.CurrentCulture,
                Eco.Internal.Units.BoldHandlesConst.sTypeNotAnEcoClass, elementType.FullName));
            result.AddClass(classData.UmlClass);
            // An old-style association class carries its own association, so that association is
            // also added to the package.
            if (classData.IsOldStyleAssociationClass)
              result.AddAssociation(classData.UmlClass.AssociationInfo);
            classData.FoundInPackage = true;
            // Recording the type here makes the association created for this class count as
            // package-owned in the final check in DoConvert.
            if (elementAttributes.UmlElement.MetaType == "AssociationClass")
              this.fPackageAssociations.Add(elementType);
          }
        }
      }

      foreach (UmlTaggedValueAttribute tgv in Attributes.TaggedValues) {
        // The values are joined without a separator: an existing "A" and a tag value "B" give
        // "AB".
        if (tgv.Tag == EcoTaggedValues.RegionDefinitions.Tag)
          SystemTypeInfo.TaggedValueImpl.SetValue(EcoTaggedValues.RegionDefinitions.Tag, 
                                                              EcoTaggedValues.RegionDefinitions.GetValue(SystemTypeInfo.TaggedValueImpl, "")
                                                              + tgv.Value);
      }
      
      Type[] types = Pkg.GetNestedTypes(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
      for (int i = 0; i < ((types != null) ? types.Length : 0); i++)
        EnsureElement(result, types[i], new CustomAttributeCracker(types[i]), SystemTypeInfo);

      return result;
    }

    /// <summary>
    /// Copies aggregation, changeability and multiplicity from meta attributes onto the end. The
    /// association meta attribute is either a string or char name, queued for binding after all
    /// packages are read, or a Type, which is converted on demand. In the Type case the end goes
    /// into the given slot, or into the first free slot when Index is -1.
    /// </summary>
    void ReadAssociationEndUmlAttributes(MemberInfo m, CustomAttributeCracker Attributes, AssociationEndNormal AssociationEnd, EcoTypeSystem SystemTypeInfo) {
      UmlAssociation ass;
      foreach(UmlMetaAttributeAttribute metaAttribute in Attributes.MetaAttributes) {
        if (metaAttribute.Name == "aggregation")
          AssociationEnd.Aggregation = (AggregationKind)metaAttribute.Value;
        else if (metaAttribute.Name == "changeability")
          AssociationEnd.Changeability = (ChangeableKind)metaAttribute.Value;
        else if (metaAttribute.Name == "multiplicity")
          AssociationEnd.Multiplicity = MultiplicityImpl.GetMultiplicity(GetAsString(metaAttribute.Value));
        else if (metaAttribute.Name == "association") {
          // Only the part after the last dot is kept, e.g. "Pkg.Owns" becomes "Owns", because
          // associations are later looked up by simple name.
          if (metaAttribute.Value is string || metaAttribute.Value is char) {
            fUnresolvedAssociationEnds.Add(new AssociationLink(UnqualifiedName(GetAsString(metaAttribute.Value)), AssociationEnd, metaAttribute.Index));
          } else {
            ass = GetEnsuredAssociation((Type)metaAttribute.Value, new CustomAttributeCracker((Type)metaAttribute.Value), SystemTypeInfo);
            if (metaAttribute.Index != -1)
              ass.SetEnd(metaAttribute.Index, AssociationEnd);
            else
              ass.SetFirstFreeEnd(AssociationEnd);
          }
        }
      }
    }

    /// <summary>
    /// Only initialValue is read, and its text is stored unparsed as an OclExpression.
    /// </summary>
    static void ReadAttributeUmlAttributes(PropertyInfo p, CustomAttributeCracker Attributes, UmlAttribute Attr) {
      foreach(UmlMetaAttributeAttribute metaAttribute in Attributes.MetaAttributes)
        if (metaAttribute.Name == "initialValue")
          Attr.InitialValue = new OclExpression(GetAsString(metaAttribute.Value));
    }

    /// <summary>
    /// Constraint values have the form name=body with surrounding double quotes removed. Splitting
    /// stops at the first '=', so "a=b=c" gives name a and body "b=c", and a value without '='
    /// gives an empty body. Association references are handled as for ends: string names are
    /// queued, and Type values are converted now and linked in both directions.
    /// </summary>
    void ReadClassUmlAttributes(Type c, CustomAttributeCracker Attributes, UmlClass aClass, EcoTypeSystem SystemTypeInfo) {
      String[] ConstraintsArray;
      Constraint Constraint_;
      UmlAssociation ass;
      String constraintName, constraintBody;
      foreach(UmlMetaAttributeAttribute metaAttribute in Attributes.MetaAttributes) {
        if (metaAttribute.Name == "constraint") {
          ConstraintsArray = GetAsString(metaAttribute.Value).Trim(new char[] { '"' }).Split( new char[]{'='}, 2 );
          constraintName = ConstraintsArray[0];
          if(ConstraintsArray.Length == 2)
            constraintBody = ConstraintsArray[1];
          else
            constraintBody = "";
          Constraint_ = new Constraint(constraintName, constraintBody, "", false);
          aClass.AddConstraint(Constraint_, SystemTypeInfo);
        }
        else if (metaAttribute.Name == "association") {
          if (metaAttribute.Value is string || metaAttribute.Value is char) {
            fUnresolvedAssociationClasses.Add(new AssociationClassLink(UnqualifiedName(GetAsString(metaAttribute.Value)), aClass));
          }
          else {
            ass = GetEnsuredAssociation((Type)metaAttribute.Value, new CustomAttributeCracker((Type)(metaAttribute.Value)), SystemTypeInfo);
            ass.AssociationClass = aClass;
            aClass.AssociationInfo = ass;
          }
        }
      }
    }

    /// <summary>
    /// Only isQuery is read, and its value is unboxed directly to bool.
    /// </summary>
    static void ReadMethodUmlAttributes(MethodInfo mi, CustomAttributeCracker Attributes, Method Method) {
      foreach(UmlMetaAttributeAttribute metaAttribute in Attributes.MetaAttributes) 
        if (metaAttribute.Name == "isQuery")
          Method.IsQuery = (bool)metaAttribute.Value;
    }

    /// <summary>
    /// Adds one Parameter per ParameterInfo. IsOut together with IsIn gives InOut, IsOut alone
    /// gives Out, and anything else gives In. Types come from ResolveType. IsEcoCallable ends up
    /// true only when no parameter is an out kind and every parameter type, plus any non-void
    /// return type, resolves to a classifier.
    /// </summary>
    void BuildParameters(Method Method) {
      ParameterInfo[] ParameterInfos;
      Parameter NewParameter;
      ParameterInfo pi;
      bool allResolved = true;
      MethodInfo mi = Method.MethodInfo;
      ParameterInfos = mi.GetParameters();
      for (uint i = 0; i < ((ParameterInfos != null) ? ParameterInfos.Length : 0); i++) {
        pi = ParameterInfos[i];
        NewParameter = new Parameter(pi.Name);
        if (pi.IsOut) {
          // Any out-direction parameter makes the method not callable, even if its type resolves.
          allResolved = false;
          if (pi.IsIn)
            NewParameter.Kind = ParameterDirectionKind.InOut;
          else
            NewParameter.Kind = ParameterDirectionKind.Out;
        }
        else
          NewParameter.Kind = ParameterDirectionKind.In;
        NewParameter.Type = ResolveType(pi.ParameterType);
        if (NewParameter.Type == null)
          allResolved = false;
        Method.AddParameter(NewParameter);
      }

      // Void methods leave ReturnType unset and do not affect IsEcoCallable.
      if (!Object.Equals(mi.ReturnType, typeof(void)))
      {
        Method.ReturnType = ResolveType(mi.ReturnType);
        if (Method.ReturnType == null)
          allResolved = false;
      }

      Method.IsEcoCallable = allResolved;
    }

    /// <summary>
    /// Returns the cached association for the type. Otherwise it creates one when the type is
    /// marked Association or AssociationClass, but rejects a type whose simple Name is already used
    /// by a registered association. A type with neither marking throws.
    /// </summary>
    UmlAssociation GetEnsuredAssociation(Type t, CustomAttributeCracker Attributes, EcoTypeSystem SystemTypeInfo) {
      UmlAssociation result;
      result = GetAssociationByType(t);
      if (result == null) {
        // Names must be unique because string references to associations are resolved by simple
        // name.
        if (SystemTypeInfo.Associations.GetItemByName(t.Name) != null)
          throw new InvalidOperationException(
                String.Format(System.Globalization.CultureInfo.CurrentCulture, 
                Eco.Internal.Units.BoldHandlesConst.sDuplicateAssociationName, 
                t.FullName, t.Name));
        if (Attributes.UmlElement != null) {
          if (Attributes.UmlElement.MetaType == "Association")
            result = ConvertAssociation(t, Attributes, SystemTypeInfo);
          else if (Attributes.UmlElement.MetaType == "AssociationClass")
            result = ConvertAssociationClass(t, Attributes, SystemTypeInfo).UmlClass.AssociationInfo;
        }
      }
      if (result == null)
        throw new InvalidOperationException(
              String.Format(System.Globalization.CultureInfo.CurrentCulture, 
              Eco.Internal.Units.BoldHandlesConst.sTypenotAnEcoAssociation, 
              t.FullName));
      return result;
    }

    /// <summary>
    /// Handles one nested type of a package. An AssociationEnd type has its association resolved
    /// and is queued as a non-navigable end. An Association type is recorded as package-owned and
    /// added to the package, and its own nested AssociationEnd types are queued the same way. Other
    /// meta types are ignored here.
    /// </summary>
    void EnsureElement(Package Package, Type t, CustomAttributeCracker Attributes, EcoTypeSystem SystemTypeInfo) {
      UmlAssociation ass;
      if (Attributes.UmlElement != null) {
        if (Attributes.UmlElement.MetaType == "AssociationEnd") {
          ass = ResolveAssociationAttribute(t, Attributes, SystemTypeInfo);
          this.fUnresolvedNonNaviagableAssociationEnds.Add(new NonNavigableAssociationEndData(t, Attributes, ass));
        }
        else if (Attributes.UmlElement.MetaType == "Association") {
          fPackageAssociations.Add(t);
          ass = GetEnsuredAssociation(t, Attributes, SystemTypeInfo);
          Package.AddAssociation(ass);
          Type[] nestedTypes = t.GetNestedTypes(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
          CustomAttributeCracker endAttributes;
          for (int i = 0; i < ((nestedTypes != null) ? nestedTypes.Length : 0); i++) {
            Type nestedType = nestedTypes[i];
            endAttributes = new CustomAttributeCracker(nestedTypes[i]);
            if ((endAttributes.UmlElement != null) && (endAttributes.UmlElement.MetaType == "AssociationEnd"))
              this.fUnresolvedNonNaviagableAssociationEnds.Add(new NonNavigableAssociationEndData(nestedType, endAttributes, ass));
          }
        }
      }
    }

    /// <summary>
    /// Uses the first association meta attribute and expects its value to be a Type; a type without
    /// one throws.
    /// </summary>
    UmlAssociation ResolveAssociationAttribute(Type t, CustomAttributeCracker Attributes, EcoTypeSystem SystemTypeInfo) {
      foreach (UmlMetaAttributeAttribute metaAttribute in Attributes.MetaAttributes)
        if (metaAttribute.Name == "association")
          return GetEnsuredAssociation((Type)metaAttribute.Value, new CustomAttributeCracker((Type)metaAttribute.Value), SystemTypeInfo);
      throw new InvalidOperationException(
            String.Format(System.Globalization.CultureInfo.CurrentCulture,
            Eco.Internal.Units.BoldHandlesConst.sAssociationNotMarkedWithAttribute,
            t.FullName));
    }

    /// <summary>
    /// Meta attribute values arrive either as string or as char; any other value makes the char
    /// cast throw InvalidCastException.
    /// </summary>
    static string GetAsString(object value) {
      string result;
      if (value is string)
        result = (string)value;
      else
        result = ((char)value).ToString();
      return result;
    }

    /// <summary>
    /// Checks the cache first. An uncached type without a UmlElement attribute returns null, which
    /// is how callers tell non-model types apart. A simple Name clash with an existing class
    /// throws, and the message names both full type names.
    /// </summary>
    ClassData GetClassData(Type c, EcoTypeSystem SystemTypeInfo, CustomAttributeCracker Attributes) {
      ClassData result;
      result = GetClassDataByType(c);
      if (result == null) {
        if (Attributes.UmlElement != null) {
          if (SystemTypeInfo.TopSortedClasses.GetItemByName(c.Name) != null)
            throw new InvalidOperationException(
                  String.Format(System.Globalization.CultureInfo.CurrentCulture, 
                  Eco.Internal.Units.BoldHandlesConst.sDuplicateClassName, 
                  c.FullName, ((IClassifier)SystemTypeInfo.TopSortedClasses.GetItemByName(c.Name)).ObjectType.FullName));
          if (Attributes.UmlElement.MetaType == "AssociationClass")
            result = ConvertAssociationClass(c, Attributes, SystemTypeInfo);
          else
            result = ConvertClass(c, Attributes, SystemTypeInfo);
        }
      }
      return result;
    }

    /// <summary>
    /// Same as GetClassData, but yields only the UmlClass, or null for a type that is not a model
    /// class.
    /// </summary>
    UmlClass GetClass(Type c, EcoTypeSystem SystemTypeInfo, CustomAttributeCracker Attributes) {
      UmlClass result;
      ClassData classData = GetClassData(c, SystemTypeInfo, Attributes);
      if (classData != null)
        result = classData.UmlClass;
      else
        result = null;
      return result;
    }

    /// <summary>
    /// Copies every tagged value onto the element after trimming it. FormerNames is comma text, and
    /// each entry is cut down by ExtractFormerName before the entries are joined again with commas,
    /// e.g. entries "A=1" and "=B" become "A" and "B".
    /// </summary>
    static void GetTaggedValues(MemberInfo e, CustomAttributeCracker Attributes, UmlRtElement Element) {
      String value;
      foreach (UmlTaggedValueAttribute tgv in Attributes.TaggedValues){
        value = tgv.Value.Trim();
        if (tgv.Tag == EcoTaggedValues.FormerNames.Tag) {
          StringCollection names = CommaTextSupport.CommaTextToStringCollection(value);
          for (int i = 0; i < names.Count; i++)
            names[i] = ExtractFormerName(names[i]);
          value = EcoSupport.SeparateStringCollection(names, ",", "", "");
        }

        Element.TaggedValueImpl.SetValue(tgv.Tag, value);
      }
    }
    
    ClassData ConvertClass(Type c, CustomAttributeCracker Attributes, EcoTypeSystem SystemTypeInfo) {
      UmlClass aClass;
      ClassData classData;
      PropertyInfo p;
      MethodInfo mi;
      CustomAttributeCracker memberAttributes;
      aClass = new UmlClass(c.Name, SystemTypeInfo);
      classData = new ClassData(aClass, Attributes.StateMachines);
      // This must happen before any recursive GetClass call, or a class that refers to itself
      // would be converted repeatedly.
      fClassByType[c] = classData;
      aClass.ObjectType = c;
      SystemTypeInfo.AddClass(aClass);
      GetTaggedValues(c, Attributes, aClass);
      aClass.IsAbstract = c.IsAbstract;
      if (Attributes.UmlElement != null)
        aClass.Id = Attributes.UmlElement.Id;
      this.ReadClassUmlAttributes(c, Attributes, aClass, SystemTypeInfo);
      // Converts the base class chain on demand; a base type that is not a model class gives a
      // null superclass.
      aClass.SetSuperClass(GetClass(c.BaseType, SystemTypeInfo, new CustomAttributeCracker(c.BaseType)));
      // DeclaredOnly leaves inherited members to the conversion of the superclass that declares
      // them.
      PropertyInfo[] propertys = c.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.NonPublic);
      for (uint i = 0; i < ((propertys != null) ? propertys.Length : 0); i++){
        p = propertys[i];
        memberAttributes = new CustomAttributeCracker(p);
        if (memberAttributes.UmlElement != null)
          this.ConvertProperty(p, memberAttributes, aClass);
      }

      MethodInfo[] methods = c.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.NonPublic);
      for (uint i = 0; i < ((methods != null) ? methods.Length : 0); i++){
        mi = methods[i];
        memberAttributes = new CustomAttributeCracker(mi);
        if (memberAttributes.UmlElement != null && !mi.IsConstructor && !memberAttributes.EcoAutoGenerated && !memberAttributes.EcoAutoMaintained)
          this.ConvertMethod(mi, memberAttributes, aClass);
      }

      return classData;
    }

    /// <summary>
    /// The class and its association share one type and one name and are linked both ways. The
    /// IsOldStyleAssociationClass flag makes ReadPackage add the association to the package as
    /// well.
    /// </summary>
    ClassData ConvertAssociationClass(Type ac, CustomAttributeCracker Attributes, EcoTypeSystem SystemTypeInfo) {
      ClassData result;
      UmlAssociation ass;
      result = this.ConvertClass(ac, Attributes, SystemTypeInfo);
      ass = this.ConvertAssociation(ac, Attributes, SystemTypeInfo);
      ass.AssociationClass = result.UmlClass;
      result.UmlClass.AssociationInfo = ass;
      result.IsOldStyleAssociationClass = true;
      return result;
    }

    /// <summary>
    /// Tagged values are copied only for plain associations; for an association class, ConvertClass
    /// has already put them on the class. The result is cached by type so later references reuse
    /// it.
    /// </summary>
    UmlAssociation ConvertAssociation(Type a, CustomAttributeCracker Attributes, EcoTypeSystem SystemTypeInfo) {
      UmlAssociation result;
      result = new UmlAssociation(a.Name, SystemTypeInfo);
      if (Attributes.UmlElement != null)
        result.Id = Attributes.UmlElement.Id;
      if (Attributes.UmlElement.MetaType == "Association")
        GetTaggedValues(a, Attributes, result);
      fAssociationByType[a] = result;
      return result;
    }

    /// <summary>
    /// Makes a property an association end when its type is a model class, a generic type whose
    /// single argument is a model class, or a type whose UmlCollectionAttribute names a model class
    /// as its element type. An AssociationEnd meta type also forces an end even when no class is
    /// found. Every other property becomes an attribute.
    /// </summary>
    void ConvertProperty(PropertyInfo p, CustomAttributeCracker Attributes, UmlClass Class_) {
      UmlClass ImplementationClass;
      AssociationEndNormal AssociationEnd;
      UmlAttribute Attr;
      UmlCollectionAttribute colAttr;
      IClassifier type;

      ImplementationClass = GetClass(p.PropertyType, fEcoTypeSystem, new CustomAttributeCracker(p.PropertyType));
      // Covers typed collections such as a generic list of a model class, where only the single
      // type argument matters.
      if (ImplementationClass == null && p.PropertyType.IsGenericType){
        Type[] genericTypes = p.PropertyType.GetGenericArguments();
        if (genericTypes.Length == 1)
          ImplementationClass = GetClass(genericTypes[0], fEcoTypeSystem, new CustomAttributeCracker(genericTypes[0]));
      }

      if (ImplementationClass == null){
        colAttr = (UmlCollectionAttribute)Attribute.GetCustomAttribute(p.PropertyType, typeof(UmlCollectionAttribute));
        if (colAttr != null)
          ImplementationClass = GetClass(colAttr.ElementType, fEcoTypeSystem, new CustomAttributeCracker(colAttr.ElementType));
      }

      if (ImplementationClass != null || ((Attributes.UmlElement != null) && (Attributes.UmlElement.MetaType == "AssociationEnd"))) {
        AssociationEnd = new AssociationEndNormal(Class_, p.Name);
        AssociationEnd.PropertyInfo = p;
        AssociationEnd.HasUserCode = this.CheckHasUserCode(Class_.ObjectType, p.Name, Attributes);
        if (Attributes.UmlElement != null) {
          AssociationEnd.Id = Attributes.UmlElement.Id;
        }
        AssociationEnd.ClassOfOppositeEnd = ImplementationClass;
        ConvertStructuralFeature(p, Attributes, AssociationEnd);
        // Properties always give navigable ends; non-navigable ones come only from nested end
        // types.
        AssociationEnd.IsNavigable = true;
        ReadAssociationEndUmlAttributes(p, Attributes, AssociationEnd, fEcoTypeSystem);
        // This check must come after the two calls above: ConvertStructuralFeature copies the
        // Ordered tagged value and ReadAssociationEndUmlAttributes sets Multiplicity. Ordered
        // takes effect only on multi-valued ends, so a single-valued end stays unordered.
        if (EcoTaggedValues.Ordered.GetValue(AssociationEnd.TaggedValues, false) && !AssociationEnd.Multiplicity.IsSingle)
          AssociationEnd.Ordering = OrderingKind.Ordered;
        else
          AssociationEnd.Ordering = OrderingKind.Unordered;
      }
      else {
        // An unsupported property type is modelled as int and reported as a non-fatal
        // initialization error, so the conversion can continue.
        if (UmlRtSupport.IsValidEcoAttributeType(p.PropertyType))
          type = fEcoTypeSystem.GetEnsuredSimpleType(p.PropertyType);
        else {
          type = fEcoTypeSystem.GetEnsuredSimpleType(typeof(int));
          fEcoTypeSystem.InitializationError(false, Eco.Internal.Units.BoldHandlesConst.sInvalidAttributeType, Class_.Name, p.Name, p.PropertyType);
        }
        Attr = new UmlAttribute(Class_, p.Name, type);
        if (Attributes.UmlElement != null) {
          Attr.Id = Attributes.UmlElement.Id;
        }
        Attr.PropertyInfo = p;
        Attr.HasUserCode = this.CheckHasUserCode(Class_.ObjectType, p.Name, Attributes);
        ConvertStructuralFeature(p, Attributes, Attr);
        ReadAttributeUmlAttributes(p, Attributes, Attr);
      }
    }

    /// <summary>
    /// Methods that are neither public nor private, including internal ones, get Protected
    /// visibility. The method is queued so its parameters are built after all classes exist.
    /// </summary>
    void ConvertMethod(MethodInfo mi, CustomAttributeCracker Attributes, UmlClass Class_) {
      Method Method;
      Method = new Method(Class_, mi.Name);
      Method.MethodInfo = mi;
      ReadMethodUmlAttributes(mi, Attributes, Method);
      GetTaggedValues(mi, Attributes, Method);
      if (mi.IsPublic)
        Method.Visibility = VisibilityKind.Public;
      else
        if (mi.IsPrivate)
          Method.Visibility = VisibilityKind.Private;
        else
          Method.Visibility = VisibilityKind.Protected;
      this.fMethodsToScanForParameters.Add(Method);
    }

    /// <summary>
    /// The owner is the opposite-end class of whichever end already exists, checking slot 0 first;
    /// an association with no ends throws. A null owner gives a non-fatal error and no end.
    /// Otherwise the new end is private and non-navigable with LoopbackIndex -1, and
    /// ReadAssociationEndUmlAttributes applies the type's meta attributes, including the
    /// association reference that attaches it.
    /// </summary>
    void CreateNonnavigableAssociationEnd(Type t, CustomAttributeCracker EndAttributes, UmlAssociation Association, EcoTypeSystem SystemTypeInfo) {
      AssociationEndNormal end;
      UmlClass owner;
      if (Association[0] != null)
        owner = (UmlClass)Association[0].ClassOfOppositeEnd;
      else if (Association[1] != null)
        owner = (UmlClass)Association[1].ClassOfOppositeEnd;
      else
        throw new InvalidOperationException(String.Format(System.Globalization.CultureInfo.CurrentCulture, Eco.Internal.Units.BoldHandlesConst.sAssociationOnlyHasOneNonnavigableEnd, Association.Name));
      if (owner == null)
        fEcoTypeSystem.InitializationError(false, "Invalid unidirectional association. dangling reference?: {0}, id: {1}", Association.Name, Association.Id);
      else{
        end = new AssociationEndNormal(owner, t.Name);
        GetTaggedValues(t, EndAttributes, end);
        // Multi is only a default here; the multiplicity meta attribute read next overrides it.
        end.Multiplicity = MultiplicityImpl.Multi;
        ReadAssociationEndUmlAttributes(t, EndAttributes, end, SystemTypeInfo);
        end.IsNavigable = false;
        end.Visibility = VisibilityKind.Private;
        end.LoopbackIndex = -1;
      }
  }

    /// <summary>
    /// Copies tagged values and the loopback index from UmlElement.Index. Visibility follows the
    /// getter, which GetGetMethod(true) finds even when it is not public; a getter that is neither
    /// public nor private maps to Protected.
    /// </summary>
    static void ConvertStructuralFeature(PropertyInfo p, CustomAttributeCracker Attributes, StructuralFeature Member) {
      GetTaggedValues(p, Attributes, Member);
      Member.LoopbackIndex = Attributes.UmlElement.Index;
      if (p.GetGetMethod(true).IsPublic)
        Member.Visibility = VisibilityKind.Public;
      else if (p.GetGetMethod(true).IsPrivate)
        Member.Visibility = VisibilityKind.Private;
      else
        Member.Visibility = VisibilityKind.Protected;
    }

    /// <summary>
    /// A missing EcoSpaceAttribute gives the model name "ECOModel".
    /// </summary>
    static string EnsuredModelName(EcoSpaceAttribute nameAttribute) {
      string result;
      if (nameAttribute != null)
        result = nameAttribute.Name;
      else
        result = "ECOModel";
      return result;
    }

    /// <summary>
    /// Collects package types from EcoSpacePackageAttribute and from non-public instance fields
    /// whose name starts with IncludeEcoPackage_ and whose field type is marked Package. The
    /// EcoSpace type's own tagged values go onto the type system itself. The same package may be
    /// listed twice, and the second DoConvert skips it by name.
    /// </summary>
    void DoConvert(Type ecoSpaceType) {
      CustomAttributeCracker packageAttributes;
      EcoSpacePackageAttribute packageAttr;
      Attribute[] attributes = Attribute.GetCustomAttributes(
                                                    ecoSpaceType, 
                                                    typeof(EcoSpacePackageAttribute));
      ArrayList packages = new ArrayList();
      Type pkg;
      foreach (Attribute attribute in attributes) {
        packageAttr = (EcoSpacePackageAttribute)attribute;
        pkg = packageAttr.Package;
        packages.Add(pkg);
      }

      FieldInfo[] fields = ecoSpaceType.GetFields(BindingFlags.NonPublic | BindingFlags.Instance); 
      for (uint i = 0; i < ((fields != null) ? fields.Length : 0); i++){
        FieldInfo field = fields[i];
        if (field.Name.StartsWith("IncludeEcoPackage_")) {
          packageAttributes = new CustomAttributeCracker(field.FieldType);
          if (packageAttributes.UmlElement != null) {
            if (packageAttributes.UmlElement.MetaType == "Package") {
              packages.Add(field.FieldType);
            }
          }
        }
      }

      GetTaggedValues(ecoSpaceType, new CustomAttributeCracker(ecoSpaceType), fEcoTypeSystem);
      DoConvert(packages, ecoSpaceType.FullName);
    }

    /// <summary>
    /// Runs the conversion phases in order, each relying on the one before. It first resets every
    /// cache and queue, then reads the packages, binds queued references, completes associations
    /// and validates membership, and finally builds parameters, state machines and converters.
    /// </summary>
    void DoConvert(ICollection packages, string ecospacename) {
      int index;
      UmlAssociation namedAssociation;
      AssociationEndNormal end;
      AssociationEndNormal oppositeEnd;
      
      this.fClassByType = new Hashtable();
      this.fAssociationByType = new Hashtable();
      this.fPackageAssociations = new ArrayList();
      this.fUnresolvedAssociationEnds = new ArrayList();
      this.fUnresolvedNonNaviagableAssociationEnds = new ArrayList();
      this.fUnresolvedAssociationClasses = new ArrayList();
      this.fStateMachineLinks = new ArrayList();
      this.fMethodsToScanForParameters = new ArrayList();

      // A package already known by name, for example one read earlier as a subpackage, is not read
      // again.
      foreach (Type package in packages) {
        if(fEcoTypeSystem.AllPackages.GetItemByName(package.Name) == null)
          fEcoTypeSystem.AddToAllPackages(ReadPackage(package, fEcoTypeSystem));
      }

      // Only packages without a parent become direct packages of the type system; nested ones stay
      // under their parent.
      for (int i = 0; i < fEcoTypeSystem.AllPackages.Count; i++) {
        Package package = (Package)fEcoTypeSystem.AllPackages[i];
        if (package.Package == null)
          fEcoTypeSystem.AddPackage(package);
      }
        
      foreach (AssociationLink associationLink in fUnresolvedAssociationEnds) {
        namedAssociation = (UmlAssociation)fEcoTypeSystem.Associations.GetItemByName(associationLink.Association);
        if (namedAssociation == null)
          throw new InvalidOperationException(
                String.Format(System.Globalization.CultureInfo.CurrentCulture, 
                Eco.Internal.Units.BoldHandlesConst.sAssociationEndRefersToUnknownAssociation, 
                associationLink.AssociationEnd.Owner.Name, associationLink.AssociationEnd.Name, associationLink.Association));
        // An explicit index of 0 or 1 selects that slot. Otherwise the end goes into slot 0 if it
        // is empty, or else into slot 1.
        if (associationLink.Index == 0 || associationLink.Index == 1) 
          namedAssociation.SetEnd(associationLink.Index, associationLink.AssociationEnd);
        else if (namedAssociation[0] == null)
          namedAssociation.SetEnd(0, associationLink.AssociationEnd);
        else
          namedAssociation.SetEnd(1, associationLink.AssociationEnd);
      }

      // This runs after named ends are bound, because each non-navigable end takes its owner from
      // an end already present.
      foreach (NonNavigableAssociationEndData endData in fUnresolvedNonNaviagableAssociationEnds) {
        CreateNonnavigableAssociationEnd(endData.ReferencedType, endData.EndAttributes, endData.Association, fEcoTypeSystem);
      }

      foreach (AssociationClassLink assClassLink in fUnresolvedAssociationClasses) {
        namedAssociation = (UmlAssociation)fEcoTypeSystem.Associations.GetItemByName(assClassLink.Association);
        if (namedAssociation == null)
          throw new InvalidOperationException(
                String.Format(System.Globalization.CultureInfo.CurrentCulture, 
                Eco.Internal.Units.BoldHandlesConst.sClassRefersToUnknownAssociation, 
                assClassLink.Class_.Name, assClassLink.Association));
        namedAssociation.AssociationClass = assClassLink.Class_;
        assClassLink.Class_.AssociationInfo = namedAssociation;
      }

      // Each association is checked at slot 0 and then slot 1. A missing end is replaced by a
      // private, multi, unordered, non-navigable end on the opposite end's class, named from that
      // end's owner and name, e.g. owner Person with end Employer gives "Person__Employer". An
      // association with both slots empty throws.
      foreach (UmlAssociation association in fEcoTypeSystem.AllAssociations) {
        index = 0;
        do {
          end = association[index];
          oppositeEnd = association[1 - index];
          if (end == null) {
            if (oppositeEnd == null)
              throw new InvalidOperationException(
                    String.Format(System.Globalization.CultureInfo.CurrentCulture, 
                    Eco.Internal.Units.BoldHandlesConst.sAssociationHasNoEnds, 
                    association.Name));
            end = new AssociationEndNormal((UmlClass)oppositeEnd.Class_, oppositeEnd.Owner.Name + "__" + oppositeEnd.Name);
            end.Visibility = VisibilityKind.Private;
            end.Multiplicity = MultiplicityImpl.Multi;
            end.Ordering = OrderingKind.Unordered;
            end.Aggregation = AggregationKind.None;
            end.IsNavigable = false;
            end.LoopbackIndex = -1;
            association.SetEnd(index, end);
          }
          index++;
        }
        while (index != 2);
      }

      // Every converted class, including those reached only as a base type or a property type,
      // must also be listed by some package.
      foreach (ClassData classData in fClassByType.Values) {
        if (!classData.FoundInPackage)
          throw new InvalidOperationException(String.Format(System.Globalization.CultureInfo.CurrentCulture,Eco.Internal.Units.BoldHandlesConst.sClassNotInIncludedPackage, 
                                                                      classData.UmlClass.ObjectType.FullName, ecospacename));
      }

      // When the counts differ, package-owned types are removed from the table and the first
      // remaining type, an association converted on demand but owned by no package, is reported.
      // The table is changed in place, which is why this check comes after every lookup in it.
      if (this.fPackageAssociations.Count != this.fAssociationByType.Count) {
        foreach (Type t in fPackageAssociations)
          fAssociationByType.Remove(t);
        foreach (Type t in fAssociationByType.Keys)
          throw new InvalidOperationException(
                String.Format(System.Globalization.CultureInfo.CurrentCulture,
                Eco.Internal.Units.BoldHandlesConst.sAssociationNotInIncludedPackage, 
                t.FullName, ecospacename));
      }

      // Parameters are built only now, when every model class is in fClassByType and ResolveType
      // can find it.
      foreach (Method m in this.fMethodsToScanForParameters) 
        this.BuildParameters(m);

      // Ecoify runs on the finished structure before state machines are read and propagated.
      fEcoTypeSystem.Ecoify();

      // A class's state machines are read when it has transports, named after its first transport.
      foreach (ClassData classData in fClassByType.Values) {
        if (classData.StateMachineTransports.Count > 0)
          TStateMachineReader.Read(((StateMachineTransport.StateMachineTransport) classData.StateMachineTransports[0]).Name, classData.StateMachineTransports, classData.UmlClass);
      }

      fEcoTypeSystem.PropagateStateMachines();

      // Type converters are installed last, on the completed type system.
      StdTypeConverterInstaller.Install(fEcoTypeSystem);
      DelphiTypeConverterInstaller.Install(fEcoTypeSystem);
    }

    /// <summary>
    /// For ICollection`1 or IEnumerable`1 the element type is resolved and its CollectionType is
    /// returned, e.g. a collection of Person gives Person's collection type. Lookup tries model
    /// classes before simple types. Anything else gives null, which BuildParameters treats as not
    /// callable. The match is on the type's Name alone.
    /// </summary>
    internal IClassifier ResolveType(Type t) {
      IClassifier result;
      ClassData classData;
      bool needsCollectionConversion;
      if ((t.Name == "ICollection`1") || (t.Name == "IEnumerable`1")) {
        // special case for references typed as ICollection. Simply use the element type.
        needsCollectionConversion = true;
        t = t.GetGenericArguments()[0];
      }
      else
        needsCollectionConversion = false;
      classData = GetClassDataByType(t);
      if (classData != null)
        result = classData.UmlClass;
      else if (UmlRtSupport.IsValidEcoAttributeType(t))
        result = fEcoTypeSystem.GetEnsuredSimpleType(t);
      else
        result = null;
      if (result != null && needsCollectionConversion)
        result = result.CollectionType;
      return result;
    }

    /// <summary>
    /// Returns the text after the last dot, e.g. "A.B.C" gives "C"; a name without a dot is
    /// returned unchanged.
    /// </summary>
    internal String UnqualifiedName(String Name) {
      String result;
      int index;
      index = Name.LastIndexOf('.');
      if (index == -1)
        result = Name;
      else
        result = Name.Substring(index + 1);
      return result;
    }

    /// <summary>
    /// "=Old" gives "Old", "Old=x" gives "Old", and "Old" stays "Old". A leading '=' removes only
    /// the sign itself, so "=a=b" gives "a=b".
    /// </summary>
    static String ExtractFormerName(String s) {
      int i;
      String Result;
      i = s.IndexOf("=");
      if (i == 0)
        Result = s.Substring(1);
      else
        if (i > 0)
          Result = s.Substring(0, i);
        else
          Result = s;
      return Result;
    }

    #region Public API    

    /// <summary>
    /// Names the model from EcoSpaceAttribute or the default. Any exception from the conversion is
    /// reported through InitializationError as a non-fatal error, and the type system built so far
    /// is then returned.
    /// </summary>
    public EcoTypeSystem Convert(Type ecoSpaceType) {
      EcoTypeSystem result;
      result = null;
      fEcoTypeSystem = new EcoTypeSystem(EnsuredModelName(Attribute.GetCustomAttribute(ecoSpaceType, typeof(EcoSpaceAttribute)) as EcoSpaceAttribute));
      try {
        DoConvert(ecoSpaceType);
      }
      catch (Exception exception) {
        fEcoTypeSystem.InitializationError(false, "Exception {0} thrown by ReflectionReader", exception.ToString());
      }
      result = fEcoTypeSystem;
      return result;
    }

    /// <summary>
    /// Same as the other overload, but with an explicit set of package types and a given name for
    /// the model and its error messages.
    /// </summary>
    public EcoTypeSystem Convert(ICollection packages, string ecoSpaceName) {
      EcoTypeSystem result;
      result = null;
      fEcoTypeSystem = new EcoTypeSystem(ecoSpaceName);
      try {
        DoConvert(packages, ecoSpaceName);
      }
      catch (Exception exception) {
        fEcoTypeSystem.InitializationError(false, "Exception {0} thrown by ReflectionReader", exception.ToString());
      }
      result = fEcoTypeSystem;
      return result;
    }
    
    #endregion
  }
}
