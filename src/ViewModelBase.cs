/*
 * Base for view models that keeps one static EntityContext shared by every instance and raises
 * PropertyChanged for bound properties. Each construction reuses the existing context or creates
 * it, then passes it to a new Scheduler. Subclasses write properties through Set, which stores and
 * notifies, and call SaveContext to persist changes.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using PersonalFinance;
using PersonalFinance.Entity;

namespace PersonalFinanceWindow.ViewModel
{
    internal class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so all view models read and write the same context; the first instance
        /// constructed creates it.
        /// </summary>
        public static EntityContext ctx;
        private PropertyChangedEventHandler _propertyChanged;

        public ViewModelBase()
        {
            ctx = getContextInstance();
            new Scheduler(ctx);
        }

        public EntityContext getContextInstance()
        {
            if (ctx != null)
                return ctx;
            return new EntityContext();
        }

        protected void Set<T>(ref T oldVal, T newVal, 
            [CallerMemberName] string propertyName = "")
        {
            // There is no equality check, so PropertyChanged fires even when the new value equals
            // the old one.
            oldVal = newVal;
            NotifyPropertyChanged(propertyName);
        }

        protected void NotifyPropertyChanged(
            [CallerMemberName]string propertyName = "")
        {
            if (_propertyChanged != null)
                _propertyChanged(this,
                    new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler PropertyChanged;
                PropertyChangedEventHandler prevPropChanged;
                do
                {
                    prevPropChanged = _propertyChanged;
                    PropertyChanged = (PropertyChangedEventHandler)
                        Delegate.Combine(prevPropChanged, value);
                    // Stores the combined delegate only if the field still holds the value read
                    // above; if another thread changed it meanwhile, CompareExchange returns that
                    // other value and the loop retries.
                    PropertyChanged = Interlocked.CompareExchange(
                        ref _propertyChanged, PropertyChanged, prevPropChanged);
                } while (PropertyChanged != prevPropChanged);
            }

            remove
            {
                PropertyChangedEventHandler PropertyChanged;
                PropertyChangedEventHandler prevPropChanged;
                do
                {
                    prevPropChanged = _propertyChanged;
                    PropertyChanged = (PropertyChangedEventHandler)
                         Delegate.Remove(prevPropChanged, value);
                    PropertyChanged = Interlocked.CompareExchange(
                        ref _propertyChanged, PropertyChanged, prevPropChanged);
                } while (PropertyChanged != prevPropChanged);
            }
        }

        public void SaveContext()
        {
           
            // Because ctx is shared, this saves pending changes made through any view model, not
            // just this one.
            ctx.SaveChanges();
        }
    }
}
