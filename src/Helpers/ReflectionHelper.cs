/*
 * Reads property information by reflection: one method takes a property name from a lambda
 * expression tree, the other looks up a public property by name on an object's runtime type and
 * casts its value to T.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace AutomationManager.Common.Helpers
{
    public static class ReflectionHelper
    {
        /// <summary>
        /// Extracts property name from lambda expression
        /// </summary>
        public static string GetPropertyName<T>(Expression<Func<T, object>> property)
        {
            Expression body = property.Body;
            // Conversions are peeled off first because boxing a value-type property to object
            // wraps the member access, e.g. x => x.Id with an int Id has the body Convert(x.Id).
            while (body is UnaryExpression)
                body = ((UnaryExpression)body).Operand;
            MemberExpression memberExpression = body as MemberExpression;
            PropertyInfo propertyInfo = memberExpression == null ? null : memberExpression.Member as PropertyInfo;

            if (propertyInfo == null)
                throw new ArgumentException("The lambda expression 'property' should point to a valid Property");

            return propertyInfo.Name;
        }

        /// <summary>
        /// Returns default property if not found.
        /// </summary>
        public static T GetPropertyValue<T>(object obj, string propertyName)
        {
            PropertyInfo propertyInfo = obj.GetType().GetProperty(propertyName);
            if (propertyInfo == null)
            {
                return default(T);
            }

            // If the stored value isn't a T, this cast throws InvalidCastException rather than
            // returning the default.
            return (T)propertyInfo.GetValue(obj, null);
        }
    }
}
