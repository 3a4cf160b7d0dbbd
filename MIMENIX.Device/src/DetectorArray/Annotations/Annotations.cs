using System;
using System.Linq;


namespace MIMENIX.Device.DetectorArray.Annotations
{
/// <summary>
/// Indicates that the value of the marked element could be <c>null</c> sometimes,
/// so the check for <c>null</c> is necessary before its usage.
/// </summary>
/// <remarks>Needed for analysis, otherwise not used.</remarks>
[AttributeUsage(
  AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field |
  AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple = false, Inherited = true)]
public sealed class CanBeNullAttribute : Attribute
{
}

/// <summary>
/// Indicates that the value of the marked element could never be <c>null</c>.
/// </summary>
/// <remarks>Needed for analysis, otherwise not used.</remarks>
[AttributeUsage(
  AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field |
  AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple = false, Inherited = true)]
public sealed class NotNullAttribute : Attribute
{
}


/// <summary>
/// Indicates that a method parameter is a message template where a format items are in-place.
/// </summary> 
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false, Inherited = true)]
public sealed class StringFormatMethodAttribute : Attribute
{
  /// <summary>
  /// These attribute types are markers for code-analysis tools and change no program behaviour.
  /// This constructor takes the name of the parameter that holds the format string, not the string
  /// itself.
  /// </summary>
  public StringFormatMethodAttribute(string formatParameterName)
  {
    FormatParameterName = formatParameterName;
  }

  /// <summary>
  /// The value is readable only through reflection or attribute metadata.
  /// </summary>
  public string FormatParameterName { get; private set; }
}


/// <summary>
/// When applied to a parameter of a delegate declaration, takes as
/// argument a sibling parameter name; when applied to a parameter of a method
/// declaration with delegate type, takes as argument another parameter name or member path.
/// <para>Indicates that parameter is an input parameter of a method to be called by a marked delegate.</para>
/// Example: <code>public void Foo(Action&lt;int> action, [InvokerParameterName] int value) { }</code>
/// </summary>
[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
public sealed class InvokerParameterNameAttribute : Attribute
{
}


/// <summary>
/// Indicates that the method is contained in a type that implements
/// <c>System.ComponentModel.INotifyPropertyChanged</c> interface and this method
/// is used to notify that some property value changed.
/// <para>The method should be non-static and conform to one of the supported signatures:</para>
/// <list> 
/// <item><c>NotifyChanged(string)</c></item> 
/// <item><c>NotifyChanged(params string[])</c></item> 
/// <item><c>NotifyChanged{T}(Expression{Func{T}})</c></item> 
/// <item><c>NotifyChanged{TSource, T}(Expression{Func{TSource, T}})</c></item> 
/// </list>
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
{
    /// <summary>
    /// The parameterless form leaves ParameterName null.
    /// </summary>
    public NotifyPropertyChangedInvocatorAttribute()
    {
    }
    // ReSharper disable UnusedMember.Local
    public NotifyPropertyChangedInvocatorAttribute(string parameterName)
        // ReSharper restore UnusedMember.Local
    {
        ParameterName = parameterName;
    }
    public string ParameterName { get; private set; }
}


/// <summary>
/// Indicates that the marked symbol should be localized or not.
/// </summary> 
[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
public sealed class LocalizationRequiredAttribute : Attribute
{
  /// <summary>
  /// Marking a symbol without an argument means localization is required.
  /// </summary>
  public LocalizationRequiredAttribute()
    : this(true)
  {
  }

  /// <summary>
  /// With Inherited = true and AllowMultiple = false, derived types inherit the marking and only
  /// one may be placed per symbol.
  /// </summary>
  public LocalizationRequiredAttribute(bool required)
  {
    Required = required;
  }

  public bool Required { get; private set; }
}


/// <summary>
/// Indicates that the marked symbol should not have the <c>==</c> operator applied.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
public sealed class CannotApplyEqualityOperatorAttribute : Attribute
{
}


/// <summary>
/// Indicates that types marked with the attribute class must derive from the specified base type.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
[BaseTypeRequired(typeof(Attribute))]
public sealed class BaseTypeRequiredAttribute : Attribute
{
  /// <summary>
  /// This attribute carries [BaseTypeRequired(typeof(Attribute))] itself, so the types it is placed
  /// on are expected to derive from Attribute.
  /// </summary>
  public BaseTypeRequiredAttribute([NotNull] Type baseType)
  {
    BaseType = baseType;
  }

  [NotNull]
  public Type BaseType { get; private set; }
}


/// <summary>
/// Indicates that the marked symbol is part of the public API and is used implicitly.
/// </summary>
[MeansImplicitUse]
public sealed class PublicAPIAttribute : Attribute
{
  public PublicAPIAttribute()
  {
  }

  /// <summary>
  /// Comment is free text for readers and has no effect at run time.
  /// </summary>
  public PublicAPIAttribute([NotNull] string comment)
  {
    Comment = comment;
  }

  [NotNull]
  public string Comment { get; private set; }
}


/// <summary>
/// Indicates that the marked parameter is handled immediately within the method call.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter, Inherited = true)]
public sealed class InstantHandleAttribute : Attribute
{
}


/// <summary>
/// Indicates that a method does not make any observable state changes.
/// The same as <c>System.Diagnostics.Contracts.PureAttribute</c>.
/// </summary>
[AttributeUsage(AttributeTargets.Method, Inherited = true)]
public sealed class PureAttribute : Attribute
{
}


// PathReferenceAttribute: one copy, in PathReferenceAnnotations.cs


/// <summary>
/// ASP.NET MVC attribute
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
public sealed class AspMvcAreaMasterLocationFormatAttribute : Attribute
{
  // ReSharper disable UnusedParameter.Local
  public AspMvcAreaMasterLocationFormatAttribute(string format)
  // ReSharper restore UnusedParameter.Local
  {
  }
}


/// <summary>
/// ASP.NET MVC attribute
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
public sealed class AspMvcAreaPartialViewLocationFormatAttribute : Attribute
{
  // ReSharper disable UnusedParameter.Local
  public AspMvcAreaPartialViewLocationFormatAttribute(string format)
  // ReSharper restore UnusedParameter.Local
  {
  }
}


/// <summary>
/// ASP.NET MVC attribute
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
public sealed class AspMvcAreaViewLocationFormatAttribute : Attribute
{
  // ReSharper disable UnusedParameter.Local
  public AspMvcAreaViewLocationFormatAttribute(string format)
  // ReSharper restore UnusedParameter.Local
  {
  }
}


/// <summary>
/// ASP.NET MVC attribute
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
public sealed class AspMvcMasterLocationFormatAttribute : Attribute
{
  // ReSharper disable UnusedParameter.Local
  public AspMvcMasterLocationFormatAttribute(string format)
  // ReSharper restore UnusedParameter.Local
  {
  }
}


/// <summary>
/// ASP.NET MVC attribute
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
public sealed class AspMvcPartialViewLocationFormatAttribute : Attribute
{
  // ReSharper disable UnusedParameter.Local
  public AspMvcPartialViewLocationFormatAttribute(string format)
  // ReSharper restore UnusedParameter.Local
  {
  }
}


/// <summary>
/// ASP.NET MVC attribute
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
public sealed class AspMvcViewLocationFormatAttribute : Attribute
{
  // ReSharper disable UnusedParameter.Local
  public AspMvcViewLocationFormatAttribute(string format)
  // ReSharper restore UnusedParameter.Local
  {
  }
}


/// <summary>
/// ASP.NET MVC attribute
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
public sealed class AspMvcActionAttribute : Attribute
{
  /// <summary>
  /// This attribute can be placed on a method or a parameter. Only the string form sets
  /// AnonymousProperty.
  /// </summary>
  public AspMvcActionAttribute()
  {
  }

  public AspMvcActionAttribute([NotNull] string anonymousProperty)
  {
    AnonymousProperty = anonymousProperty;
  }

  [NotNull]
  public string AnonymousProperty { get; private set; }
}


/// <summary>
/// ASP.NET MVC attribute
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
public sealed class AspMvcAreaAttribute : PathReferenceAttribute
{
  /// <summary>
  /// Because this type derives from PathReferenceAttribute, an area parameter also counts as a path
  /// reference. This form sets no base path.
  /// </summary>
  public AspMvcAreaAttribute()
  {
  }

  public AspMvcAreaAttribute([NotNull] string anonymousProperty)
  {
    AnonymousProperty = anonymousProperty;
  }

  [NotNull]
  public string AnonymousProperty { get; private set; }
}


/// <summary>
/// ASP.NET MVC attribute
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
public sealed class AspMvcControllerAttribute : Attribute
{
  public AspMvcControllerAttribute()
  {
  }

  public AspMvcControllerAttribute([NotNull] string anonymousProperty)
  {
    AnonymousProperty = anonymousProperty;
  }

  [NotNull]
  public string AnonymousProperty { get; private set; }
}


/// <summary>
/// ASP.NET MVC attribute
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
public sealed class AspMvcMasterAttribute : Attribute
{
}


/// <summary>
/// ASP.NET MVC attribute
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
public sealed class AspMvcModelTypeAttribute : Attribute
{
}


/// <summary>
/// ASP.NET MVC attribute
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
public sealed class AspMvcPartialViewAttribute : PathReferenceAttribute
{
}



} // namespace
