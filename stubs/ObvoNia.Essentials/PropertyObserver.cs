// Stand-in for the maker's "Essentials" library (ObvoNia.Essentials), which is not in the four parts:
// only the members that 002 calls, doing the real work over INotifyPropertyChanged and expression trees.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace ObvoNia.Essentials
{
    /// <summary>Calls an action whenever a watched property of an <see cref="INotifyPropertyChanged"/> source changes.</summary>
    public sealed class PropertyObserver : IDisposable
    {
        private readonly string _propertyName;
        private readonly Action _onChanged;
        private INotifyPropertyChanged _source;

        private PropertyObserver(string propertyName, Action onChanged)
        {
            _propertyName = propertyName;
            _onChanged = onChanged;
        }

        /// <summary>One observer per member access of the expression, outermost first.</summary>
        public static IEnumerable<PropertyObserver> FromExpression(LambdaExpression expression, object caller, Action onChanged)
        {
            for (var member = expression.Body as MemberExpression; member != null; member = member.Expression as MemberExpression)
            {
                yield return new PropertyObserver(member.Member.Name, onChanged);
            }
        }

        /// <summary>Starts watching the given source.</summary>
        public PropertyObserver Bind(object source)
        {
            Dispose();
            _source = source as INotifyPropertyChanged;
            if (_source != null)
            {
                _source.PropertyChanged += OnSourcePropertyChanged;
            }

            return this;
        }

        /// <summary>The observer keeps no value, so an immediate evaluation has nothing to read.</summary>
        public PropertyObserver Evaluate(bool immediate)
        {
            return this;
        }

        public void Dispose()
        {
            if (_source != null)
            {
                _source.PropertyChanged -= OnSourcePropertyChanged;
                _source = null;
            }
        }

        private void OnSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == _propertyName)
            {
                _onChanged();
            }
        }
    }

    /// <summary>Runs an action when disposed.</summary>
    public sealed class DisposableAction : IDisposable
    {
        private Action _action;

        public DisposableAction(Action action) => _action = action;

        public void Dispose()
        {
            _action?.Invoke();
            _action = null;
        }
    }
}

namespace ObvoNia.Essentials.Extensions
{
    /// <summary>Expression helpers.</summary>
    public static class ExpressionExtensions
    {
        /// <summary>Returns the object that owns the property in an expression such as <c>() => owner.Prop</c>.</summary>
        public static object GetCaller(this LambdaExpression expression)
        {
            var owner = ((MemberExpression)expression.Body).Expression;
            return owner == null ? null : Expression.Lambda(owner).Compile().DynamicInvoke();
        }
    }
}
