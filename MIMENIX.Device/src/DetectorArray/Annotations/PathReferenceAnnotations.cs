namespace MIMENIX.Device.DetectorArray.Annotations
{
  using System;

  /// <summary>
  /// Indicates that a parameter is a path to a file or a folder within a web project. Path can be relative or absolute,
  /// starting from web root (~)
  /// </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
  public class PathReferenceAttribute : Attribute
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="PathReferenceAttribute"/> class.
    /// </summary>
    public PathReferenceAttribute()
      : base()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PathReferenceAttribute"/> class.
    /// </summary>
    /// <param name="baseUrl">a String</param>
    public PathReferenceAttribute(string baseUrl)
      : base()
    {
      // Only this constructor assigns BaseUrl, and it stores the argument unchecked, so null or
      // empty values are kept as given.
      this.BaseUrl = baseUrl;
    }

    /// <summary>
    /// <see cref="String"/>
    /// </summary>
    public string BaseUrl
    {
      // Readers must allow for null: the parameterless constructor never sets it, and
      // AspMvcViewAttribute only chains to that constructor.
      get;
      // Protected, so only this class and subclasses can assign it. Attribute usage cannot set it
      // as a named argument, because C# requires a public setter for that.
      protected set;
    }
  }

  #region ASPMVC ANNOTATIONS
  /// <summary>
  /// ASP.NET MVC attribute. If applied to a parameter, indicates that the parameter is an MVC action.
  /// Use this attribute for custom wrappers similar to
  /// <c>System.Web.Mvc.Html.ChildActionExtensions.RenderAction(HtmlHelper, String)</c>.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
  public sealed class AspMvcActionSelectorAttribute : Attribute
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AspMvcActionSelectorAttribute"/> class.
    /// </summary>
    public AspMvcActionSelectorAttribute()
      : base()
    {
    }
  }

  /// <summary>
  /// ASP.NET MVC attribute. If applied to a method or property, indicates that the value is an MVC view.
  /// If applied to a method, the MVC view name is calculated implicitly from the context.
  /// Use this attribute for custom wrappers similar to
  /// <c>System.Web.Mvc.Controller.View(Object)</c>.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
  public sealed class AspMvcViewAttribute : PathReferenceAttribute
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AspMvcViewAttribute"/> class.
    /// </summary>
    public AspMvcViewAttribute()
      : base()
    {
    }
  }

  /// <summary>
  /// ASP.NET MVC attribute. Allows disabling all inspections
  /// for MVC views within a class or a method.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
  public sealed class AspMvcSupressViewErrorAttribute : Attribute
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AspMvcSupressViewErrorAttribute"/> class.
    /// </summary>
    public AspMvcSupressViewErrorAttribute()
      : base()
    {
    }
  }

  /// <summary>
  /// ASP.NET MVC attribute. Indicates that a parameter is an MVC display template.
  /// Use this attribute for custom wrappers similar to
  /// <c>System.Web.Mvc.Html.DisplayExtensions.DisplayForModel(HtmlHelper, String)</c>.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AspMvcDisplayTemplateAttribute : Attribute
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AspMvcDisplayTemplateAttribute"/> class.
    /// </summary>
    public AspMvcDisplayTemplateAttribute()
      : base()
    {
    }
  }

  /// <summary>
  /// ASP.NET MVC attribute. Indicates that a parameter is an MVC editor template.
  /// Use this attribute for custom wrappers similar to
  /// <c>System.Web.Mvc.Html.EditorExtensions.EditorForModel(HtmlHelper, String)</c>.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AspMvcEditorTemplateAttribute : Attribute
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AspMvcEditorTemplateAttribute"/> class.
    /// </summary>
    public AspMvcEditorTemplateAttribute()
      : base()
    {
    }
  }

  /// <summary>
  /// ASP.NET MVC attribute. Indicates that a parameter is an MVC template.
  /// Use this attribute for custom wrappers similar to
  /// <c>System.ComponentModel.Design.IDesignerHost.CreateComponent(Type, String)</c>.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AspMvcTemplateAttribute : Attribute
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AspMvcTemplateAttribute"/> class.
    /// </summary>
    public AspMvcTemplateAttribute()
      : base()
    {
    }
  }
  #endregion

  /// <summary>
  /// Razor attribute. Indicates that a method or a parameter refers to a Razor section.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method|AttributeTargets.Parameter, Inherited = true)]  
  public sealed class RazorSectionAttribute : Attribute
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="RazorSectionAttribute"/> class.
    /// </summary>
    public RazorSectionAttribute()
      : base()
    {
    }
  }
}
