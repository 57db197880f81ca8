using System;

using System.Collections.Generic;

using C5;

namespace SOLRELIO.Client

{

    /**

     * Prio is a wrapper class that wraps application objects while allowing us 

     * to associate a priority with each application object. This allows an application 

     * to use PriorityQueue without wasting storage space by adding a priority field to 

     * each application object. Clients use the Priority field to prioritize what data comes out of the object

     * as well as the order of queue items in the queue 

     * 

     * 

     * For a non-queue based reason why we can't add a priority field directly to our objects, 

     * consider the case where the same application object is placed into two distinct bags, 

     * each with a different priority.

     * 

     */

    public class Prio<D> : IComparable<Prio<D>> where D : class

    {

        public readonly D data;

        public int priority;

        private IPriorityQueueHandle<Prio<D>> _Handle = null;

        #region Accessors

        /// <summary>
        /// Holds the C5 queue handle for this entry so it can be found again for removal or update.
        /// It stays null until set.
        /// </summary>
        public IPriorityQueueHandle<Prio<D>> Handle

        {

            get

            {

                return _Handle;

            }

            set

            {

                _Handle = value;

            }

        }

        #endregion

        public Prio(D data, int priority)

        {

            this.data = data;

            this.priority = priority;

        }

        #region IComparable<Prio<D>> Members

        /// <summary>
        /// Orders by priority, ascending. Any entry compares greater than null.
        /// </summary>
        public int CompareTo(Prio<D> that)

        {

            return that != null ? priority.CompareTo(that.priority) : 4;

        }

        /// <summary>
        /// Compares priority only, so entries with different data but equal priority are equal.
        /// </summary>
        public bool Equals(Prio<D> that)

        {

            return priority == that.priority;

        }

        #endregion

        /// <summary>
        /// Returns a new entry with the same data and a shifted priority but no handle. The
        /// original is unchanged.
        /// </summary>
        public static Prio<D> operator +(Prio<D> tp, int delta)

        {

            return new Prio<D>(tp.data, tp.priority + delta);

        }

        public static Prio<D> operator -(Prio<D> tp, int delta)

        {

            return new Prio<D>(tp.data, tp.priority - delta);

        }

        public override string ToString()

        {

            return string.Format("{0}[{1}]", data, priority);

        }

    }

}
