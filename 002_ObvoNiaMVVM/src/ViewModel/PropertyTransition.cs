using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ObvoNia.Essentials;
using ObvoNia.Essentials.Extensions;

namespace ObvoNia.MVVM.ViewModel
{
    /// <summary>
    /// Provides a mechanism to transition (that is calculate) a value for a source MVVM property. In other
    /// words, calculates the value of a property in explicit MVVM pattern based on other properties.
    /// </summary>
    /// <typeparam name="TValue">The type that the transitioned value will have.</typeparam>
    public class PropertyTransition<TValue> : IDisposable
    {
        private readonly Func<TValue> _valueProvider;
        private readonly Action _raisePropertyChanged;
        private bool _isSealed;

        /// <summary>
        /// Each entry releases one watched property. Dispose releases all of them and empties the
        /// list, so a second Dispose call does nothing.
        /// </summary>
        private readonly List<IDisposable> _propertyObservers = new();

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyTransition{TValue}"/> class.
        /// </summary>
        /// <param name="valueProvider">The delegate to use to calculate the property's value.</param>
        /// <param name="raisePropertyChanged">The delegate that raises the source property's changed event.</param>
        public PropertyTransition(Func<TValue> valueProvider, Action raisePropertyChanged)
        {
            _valueProvider = valueProvider ?? throw new ArgumentNullException(nameof(valueProvider));
            _raisePropertyChanged = raisePropertyChanged ?? throw new ArgumentNullException(nameof(raisePropertyChanged));
        }

        /// <summary>
        /// Gets the calculated value using the sources provider.
        /// </summary>
        /// <remarks>
        /// Once this method is called, this instance is sealed and no longer watching for property changes.
        /// </remarks>
        /// <returns>The calculated value.</returns>
        public TValue GetValue()
        {
            // Sealing happens before the provider runs, so any Watch call made from inside the
            // provider, or made later, is ignored.
            _isSealed = true;
            return _valueProvider();
        }

        /// <summary>
        /// Watches the specified property for any changes.
        /// </summary>
        /// <typeparam name="TResult">The return type of the property to watch.</typeparam>
        /// <param name="propertyExpression">The property to watch.</param>
        /// <returns>This instance.</returns>
        /// <remarks>Once <see cref="GetValue"/> is called, changes are no longer watched and this method has no effect.</remarks>
        public PropertyTransition<TValue> Watch<TResult>(Expression<Func<TResult>> propertyExpression)
        {
            // Once sealed, the expression is not inspected and no observer is created, so the call
            // costs nothing and has no effect.
            if (_isSealed)
            {
                return this;
            }

            var caller = propertyExpression.GetCaller();
            var observers = PropertyObserver.FromExpression(propertyExpression, caller, _raisePropertyChanged);

            // Only the first observer built from the expression is bound and kept. First throws if
            // the expression yields none.
            PropertyObserver observer = observers.First();
            // Evaluating immediately makes the observer read the current value when it is bound,
            // not only on the next change.
            observer.Bind(caller).Evaluate(immediate: true);

            // The observer is wrapped so that Dispose can release it through the same IDisposable
            // list as any other token.
            var observerToken = new DisposableAction(observer.Dispose);
            _propertyObservers.Add(observerToken);

            return this;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            _propertyObservers.ForEach(s => s.Dispose());
            _propertyObservers.Clear();
        }
    }
}
