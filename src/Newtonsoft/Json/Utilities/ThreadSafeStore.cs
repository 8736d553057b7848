namespace Newtonsoft.Json.Utilities
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Caches one value per key from the creator. Reads take no lock because a dictionary is never
    /// changed after it is published to _store.
    /// </summary>
    internal class ThreadSafeStore<TKey, TValue>
    {
        private readonly object _lock = new object();
        private readonly Func<TKey, TValue> _creator;
        private Dictionary<TKey, TValue> _store;

        public ThreadSafeStore(Func<TKey, TValue> creator)
        {
            if(creator == null)
            {
                throw new ArgumentNullException("creator");
            }
            
            _creator = creator;
        }

        public TValue Get(TKey key)
        {
            if(_store == null)
            {
                return AddValue(key);
            }
            
            TValue value;
            if(!_store.TryGetValue(key, out value))
            {
                return AddValue(key);
            }

            return value;
        }

        private TValue AddValue(TKey key)
        {
            // The creator runs outside the lock, so two threads may both create a value for one
            // key. Only the first stored value is kept and returned to both.
            var value = _creator.Invoke(key);

            lock (_lock)
            {
                if (_store == null)
                {
                    _store = new Dictionary<TKey, TValue>();
                    _store[key] = value;
                }
                else
                {
                    // double check locking
                    TValue checkValue;
                    if (_store.TryGetValue(key, out checkValue))
                    {
                        return checkValue;
                    }

                    // Copy, add, then swap, so a reader without the lock never sees a dictionary
                    // mid-write.
                    var newStore = new Dictionary<TKey, TValue>(_store);
                    newStore[key] = value;

                    _store = newStore;
                }

                return value;
            }
        }
    }
}
