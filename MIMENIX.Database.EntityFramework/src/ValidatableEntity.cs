using System;
using System.Linq;
using System.Reflection;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace MIMENIX.Database.EntityFramework
{
	/// <summary>
	/// Base class for all entities.
	/// Is responsible for validation using DataAnnotation attributes.
	/// </summary>
	[DataContract(Namespace = "http://www.vendor.example/", IsReference = true)]
	public abstract class ValidatableEntity : IDataErrorInfo, INotifyPropertyChanged
	{
		/// <summary>
		/// Object-level error; always an empty string.
		/// </summary>
		[NotMapped]
		public string Error => string.Empty;

		/// <summary>
		/// Indexer providing error information for each individual field.
		/// Validates the field against its validation attributes.
		/// </summary>
		/// <param name="p_strColumnName">Current field.</param>
		[NotMapped]
		public string this[string p_strColumnName]
		{
			get
			{
				// Name lookup is case-sensitive over public properties, and an unknown name
				// reports no error.
				PropertyInfo oProperty = GetType().GetProperty(p_strColumnName);
				if (oProperty == null)
				{
					return null;
				}

				IEnumerable<ValidationAttribute> oAttributes = oProperty.GetCustomAttributes(typeof(ValidationAttribute), true).Cast<ValidationAttribute>();

				string error = null;

				// Every attribute is checked, and when several fail, only the message of the last
				// failing one is returned.
				foreach (ValidationAttribute oAttribute in oAttributes)
				{
					// Only validation and overflow failures become messages. Any other exception
					// from an attribute reaches the caller.
					try
					{
						oAttribute.Validate(oProperty.GetValue(this, null), p_strColumnName);
					}
					catch (ValidationException e)
					{
						error = e.Message;
					}
					catch (OverflowException e)
					{
						error = e.Message;
					}
				}
				// Raised on every read, valid or not. A handler for "Errors" that reads this
				// indexer synchronously raises it again.
				RaisePropertyChanged("Errors");
				// Null means the field is valid.
				return error;
			}
		}

		#region INotifyPropertyChanged Implementations

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Notifies listeners that a property value has changed.
		/// </summary>
		/// <param name="p_oPropertyName">The name of the property that changed.</param>
		protected void RaisePropertyChanged(
			string p_oPropertyName
		)
		{
			// Copied once so a handler removed after the null check cannot cause a
			// NullReferenceException.
			var oPropertyChanged = PropertyChanged;
			if (oPropertyChanged != null)
			{
				oPropertyChanged(this, new PropertyChangedEventArgs(p_oPropertyName));
			}
		}

		/// <summary>
		/// Raises this object's PropertyChanged event.
		/// </summary>
		/// <typeparam name="T">The type of the property that has changed.</typeparam>
		/// <param name="p_oPropertyExpression">A Lambda expression representing 
		/// the property that has changed.</param>
		protected void RaisePropertyChanged<T>(
			Expression<Func<T>> p_oPropertyExpression
		)
		{
			string oPropertyName = GetPropertyName(p_oPropertyExpression);
			if (!string.IsNullOrEmpty(oPropertyName))
			{
				RaisePropertyChanged(oPropertyName);
			}
		}

		/// <summary>
		/// Checks if a property already matches a desired value.
		/// Sets the property and notifies listeners only when necessary.
		/// </summary>
		/// <typeparam name="T">Type of the property.</typeparam>
		/// <param name="p_oPropertyExpression">A Lambda expression representing 
		/// the property to set.</param>
		/// <param name="p_oField">Reference to a property with both 
		/// getter and setter.</param>
		/// <param name="p_oNewValue">Desired value for the property.</param>
		/// <returns><c>True</c> if value has changed, <c>false</c> otherwise</returns>
		protected bool Set<T>(
			Expression<Func<T>>	p_oPropertyExpression,
			ref T				p_oField,
			T					p_oNewValue
		)
		{
			// Equal values leave the field untouched and raise no event. For reference types
			// without an Equals override, only the same instance counts as equal.
			if (EqualityComparer<T>.Default.Equals(p_oField, p_oNewValue))
			{
				return false;
			}

			// Assigned before notifying so handlers read the new value.
			p_oField = p_oNewValue;
			RaisePropertyChanged(p_oPropertyExpression);
			return true;
		}

		/// <summary>
		/// Gets the propertyname from an expression.
		/// </summary>
		/// <typeparam name="T">Type of the property.</typeparam>
		/// <param name="p_oPropertyExpression">Property expression to convert.</param>
		/// <returns>The name of the given property.</returns>
		/// <exception cref="ArgumentNullException">The <paramref name="p_oPropertyExpression"/>
		/// is null.</exception>
		/// <exception cref="ArgumentException">The <paramref name="p_oPropertyExpression"/>
		/// refers to a method, not a property.
		/// <para>-or-</para>
		/// The <paramref name="p_oPropertyExpression"/> refers to a field, not a property.</exception>
		private static string GetPropertyName<T>(
			Expression<Func<T>> p_oPropertyExpression
		)
		{
			if (p_oPropertyExpression == null)
			{
				throw new ArgumentNullException("p_oPropertyExpression");
			}

			// Only a direct member access such as () => Name is accepted.
			MemberExpression oMemberExpression = p_oPropertyExpression.Body as MemberExpression;
			if (oMemberExpression == null)
			{
				throw new ArgumentException("Invalid argument.", "p_oPropertyExpression");
			}

			// Fields also give a MemberExpression, so they are rejected here.
			PropertyInfo oPropertyInfo = oMemberExpression.Member as PropertyInfo;
			if (oPropertyInfo == null)
			{
				throw new ArgumentException("Argument is not a property.", "p_oPropertyExpression");
			}

			return oPropertyInfo.Name;
		}

		#endregion
	}
}
