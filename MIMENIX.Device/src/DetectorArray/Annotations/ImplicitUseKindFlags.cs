namespace MIMENIX.Device.DetectorArray.Annotations
{
  using System;

  /// <summary>
  /// Can be appplied to attributes, types, and members.
  /// Marks an attribute, type, or any of its consuming members as being implicitly used or instantiated by a framework / IoC container / reflection.
  /// Useful for scenarios where your code subclasses some type from a framework and consumers of this framework do all the instantiations and calls.
  /// </summary>
  [Flags]
  public enum ImplicitUseKindFlags
  {
    /// <summary>
    /// Default behavior, only for types and members. Will be interpreted as <see cref="Access"/> | <see cref="Assign"/> | <see cref="InstantiatedWithFixedConstructorSignature"/>.
    /// </summary>
    Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
    /// <summary>Indicates implicit access</summary>
    Access = 1,
    /// <summary>Indicates implicit assignment</summary>
    Assign = 2,
    /// <summary>
    /// Indicates implicit instantiation with specific constructor signature - all arguments of this signature are consired to be used
    /// <example>[UsedImplicitly(ImplicitUseKindFlags.InstantiatedWithFixedConstructorSignature)]
    /// class MyAttribute : Attribute { ... }
    /// 
    /// [MyAttribute(42, null)] // second argument will be implicitly "used"
    /// void Foo() {}
    /// </example>
    /// </summary>
    InstantiatedWithFixedConstructorSignature = 4,
    /// <summary>
    /// Indicates implicit instantiation without any specific constructor signatures
    /// <example>[UsedImplicitly(ImplicitUseKindFlags.InstantiatedNoFixedConstructorSignature)]
    /// class MyAttribute : Attribute
    /// {
    ///   public MyAttribute(int q1, int q2)
    /// }
    /// 
    /// [My(42, null)] // both arguments will be implicitly "used"
    /// void Foo() {}
    /// </example>
    /// </summary>
    InstantiatedNoFixedConstructorSignature = 8
  }
}
