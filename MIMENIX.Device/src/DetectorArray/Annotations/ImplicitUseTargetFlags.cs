namespace MIMENIX.Device.DetectorArray.Annotations
{
  using System;

  /// <summary>
  /// Specify what is considered used implicitly when marked
  /// with <seealso cref="MeansImplicitUseAttribute"/> or <seealso cref="UsedImplicitlyAttribute"/>.
  /// </summary>
  [Flags]    
  public enum ImplicitUseTargetFlags
  {
    /// <summary>
    /// Default behavior, only for types and members. Will be interpreted as <see cref="Itself"/>, as by default attribute applied to a type does not implicitly apply to its members.
    /// </summary>
    Default = Itself,
    /// <summary>
    /// Only the symbol being marked is used
    /// <example>[UsedImplicitly(ImplicitUseKindFlags.PublicAccess, ImplicitUseTargetFlags.WithMemebers)]
    /// public class MyClass { } // used implicitly along with its public ctr
    /// </example>
    /// </summary>
    Itself = 1,
    /// <summary>
    /// Only public assignments/accesses should be considered implicit use
    /// <example>
    /// [UsedImplicitly(ImplicitUseKindFlags.AccessMembers, ImplicitUseTargetFlags.Itself)]
    /// class MyAttribute : Attribute { ... }
    /// 
    /// class ClassUsage
    /// {
    ///   [My(42, null)] // all arguments will be implicitly "used" due to parent attribute attributes
    ///   public ClassUsage(int id, string name)
    ///   {
    ///   }
    /// }
    /// </example>
    /// </summary>
    Members = 2,
    /// <summary>
    /// Implicit use applies both to the symbol marked with attribute and to all its public fields/properties/methods/events 
    /// <example>[UsedImplicitly(ImplicitUseKindFlags.PublicAccess, ImplicitUseTargetFlags.WithMemebers)]
    /// public class MyClass
    /// {
    ///   public int Id { get; set; }
    /// } // all arguments of MyClass ctr and Id property accesend/assignments are considered implicitly used
    /// </example>
    /// </summary>
    WithMembers = Itself | Members
  }
}
