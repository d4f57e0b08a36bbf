/*
 * Turns button IDs and location strings into ItemButtonLocation objects and passes them to
 * LocationAdd subscribers on a background task, whose subscriber list the event accessors update
 * without locks.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlarmButtonMonitor.Buttons
{
    public class LocationStorage
    {
        public delegate void LocationChangeHandler(ItemButtonLocation location);

        private LocationChangeHandler locationAdd;
        public event LocationChangeHandler LocationAdd
        {
            // Retries until the combined delegate is published over the exact value it was built
            // from, so concurrent subscriptions are not lost.
            add
            {
                LocationChangeHandler tmp = this.locationAdd;
                LocationChangeHandler a, b;
                do
                {
                    a = tmp;
                    b = (LocationChangeHandler)System.Delegate.Combine(a, value);
                    tmp = System.Threading.Interlocked.CompareExchange(ref this.locationAdd, b, a);
                } while (tmp != a);
            }
            remove
            {
                LocationChangeHandler tmp = this.locationAdd;
                LocationChangeHandler a, b;
                do
                {
                    a = tmp;
                    b = (LocationChangeHandler)System.Delegate.Remove(a, value);
                    tmp = System.Threading.Interlocked.CompareExchange(ref this.locationAdd, b, a);
                } while (tmp != a);
            }
        }


        public LocationStorage()
        {

        }

        /// <summary>
        /// Returns at once; the object is built and delivered on the started task.
        /// </summary>
        public void Add(string button_id, string location)
        {
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                // Reading the field once keeps the null check and the call on the same delegate if
                // handlers change meanwhile; without subscribers nothing is built.
                LocationChangeHandler byLocation = locationAdd;
                if (byLocation == null)
                {
                    return;
                }

                ItemButtonLocation obj = new ItemButtonLocation(button_id, location);
                byLocation(obj);
            });
        }
    }
}
