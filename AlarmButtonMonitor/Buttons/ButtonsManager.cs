/*
 * Keeps an in-memory copy of the alarm buttons, which are mobile-app devices or phone numbers, and
 * their point-time records, loaded once from ButtonsRepository in the constructor. Every add or
 * delete goes to the repository first, and the cached lists change only when the repository
 * reports success. Add, edit and delete notifications are raised on a thread-pool task, so
 * subscribers run after the calling method has returned. The manager does not lock the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlarmButtonMonitor.Buttons.Database;

namespace AlarmButtonMonitor.Buttons
{
    public class ButtonsManager
    {
        public delegate void ButtonChangeHandler(ItemButton btn);
        public delegate void PhoneChangeHandler(ItemAlarmPhone btn);

        /// <summary>
        /// Raised asynchronously after a successful add, edit or delete. Handlers must not assume
        /// they run on the caller's thread.
        /// </summary>
        public event ButtonChangeHandler ButtonAdd;
        public event ButtonChangeHandler ButtonEdite;
        public event ButtonChangeHandler ButtonDelete;

        ButtonsRepository _buttonsRepository;

        // зарегистрированные кнопки
        List<ItemButton> _buttons = new List<ItemButton>();
        /// <summary>
        /// Point-time records, keyed by button Index through their ButtonID field.
        /// </summary>
        List<PointTime> _pointTimes = new List<PointTime>();

        public List<ItemButton> Buttons { get => _buttons; private set => _buttons = value; }
        public List<PointTime> PointTimes { get => _pointTimes; private set => _pointTimes = value; }

        /// <summary>
        /// Counts cached entries that are mobile-app buttons. CounPhones counts the rest, so the
        /// two always sum to Buttons.Count.
        /// </summary>
        public int CounApp
        {
            get
            {
                return this.Buttons.Count(e => e.IsMobileApp == true);
            }
        }

        public int CounPhones
        {
            get
            {
                return this.Buttons.Count(e => e.IsMobileApp == false);
            }
        }

        public ButtonsManager(ButtonsRepository repo)
        {
            _buttonsRepository = repo;
            Buttons = _buttonsRepository.GetButtons().ToList();
            PointTimes = _buttonsRepository.GetPointTimes().ToList();
        }

        public ItemButton GetButton(int index)
        {
            return this.Buttons.FirstOrDefault(e => e.Index == index);
        }

        /// <summary>
        /// Searches only mobile-app entries. A phone entry with the same DeviceID is ignored.
        /// </summary>
        public ItemButton GetButton(string device_id)
        {
            return this.Buttons.FirstOrDefault(e => e.IsMobileApp && e.DeviceID.Equals(device_id));
        }

        /// <summary>
        /// The opposite of GetButton(string): only non-app entries, matched on Phone1.
        /// </summary>
        public ItemButton GetPhone(string phone)
        {
            return this.Buttons.FirstOrDefault(e => e.IsMobileApp != true && e.Phone1.Equals(phone));
        }

        public bool AddButton(ItemButton value)
        {
            ItemButton dat;

            // Uniqueness by DeviceID is checked against the repository, not against the cached
            // list.
            if (_buttonsRepository.GetButton(value.DeviceID) != null)
            {
                return false;
            }

            dat = _buttonsRepository.AddButton(value);

            if (dat == null)
            {
                return false;
            }

            // The object returned by the repository is cached, not the caller's value, so any
            // fields the repository fills in are kept.
            this.Buttons.Add(dat);
            Task.Factory.StartNew(() =>
            {
                // The delegate is copied to a local first, so an unsubscribe between the null
                // check and the call cannot make it null.
                ButtonChangeHandler _buttonAdd = ButtonAdd;
                if (_buttonAdd != null)
                {
                    _buttonAdd(dat);
                }
            });
            return true;
        }

        /// <summary>
        /// Same flow as AddButton, but duplicates are detected by Phone1 instead of DeviceID.
        /// </summary>
        public bool AddPhone(ItemButton value)
        {
            ItemButton dat;

            if (_buttonsRepository.GetPhone(value.Phone1) != null)
            {
                return false;
            }

            dat = _buttonsRepository.AddButton(value);

            if (dat == null)
            {
                return false;
            }

            this.Buttons.Add(dat);
            Task.Factory.StartNew(() =>
            {
                ButtonChangeHandler _buttonAdd = ButtonAdd;
                if (_buttonAdd != null)
                {
                    _buttonAdd(dat);
                }
            });
            return true;
        }

        /// <summary>
        /// Only the repository is updated. Edit subscribers receive the caller's object, not the
        /// cached entry.
        /// </summary>
        public bool UpdateButton(ItemButton value)
        {
            bool ret = _buttonsRepository.UpdateButton(value);
            if (ret)
            {
                Task.Factory.StartNew(() =>
                {
                    ButtonChangeHandler _buttonEdite = ButtonEdite;
                    if (_buttonEdite != null)
                    {
                        _buttonEdite(value);
                    }
                });
            }
            return ret;
        }

        public bool DeleteButton(int index)
        {
            bool ret = _buttonsRepository.DeleteButton(index);
            if (ret)
            {
                // The cached entry is looked up only after the repository delete succeeds. Its
                // point-time records are then removed too, before subscribers are notified.
                ItemButton item = this.Buttons.Find(e => e.Index == index);
                this.Buttons.Remove(item);
                DeletePointTime(index);

                Task.Factory.StartNew(() =>
                {
                    ButtonChangeHandler _buttonDelete = ButtonDelete;
                    if (_buttonDelete != null)
                    {
                        _buttonDelete(item);
                    }
                });
            }
            return ret;
        }

        /// <summary>
        /// The entry is matched by ButtonID against device_id. Its Index is then used to remove
        /// point times.
        /// </summary>
        public bool DeleteButton(string device_id)
        {
            bool ret = _buttonsRepository.DeleteButton(device_id);
            if (ret)
            {
                ItemButton item = this.Buttons.Find(e => e.ButtonID.Equals(device_id));
                this.Buttons.Remove(item);
                DeletePointTime(item.Index);

                Task.Factory.StartNew(() =>
                {
                    ButtonChangeHandler _buttonDelete = ButtonDelete;
                    if (_buttonDelete != null)
                    {
                        _buttonDelete(item);
                    }
                });
            }
            return ret;
        }
        #region PointTime
        /// <summary>
        /// Returns null if no cached button has this Index. It also returns null when the button
        /// has no cached point time and PointReport is false.
        /// </summary>
        public PointTime GetPointTime(int button_ind)
        {
            ItemButton btn = this.Buttons.FirstOrDefault(e => e.Index == button_ind);
            if (btn != null)
			{
                PointTime pointTime = this.PointTimes.FirstOrDefault(e => e.ButtonID == button_ind);
                if (pointTime != null)
                {
                    return pointTime;
                }
                // For a reporting button with no record, one is created. The recursive call then
                // finds it in the cache, since AddPointTime has just added it, so recursion goes
                // only one level deep.
                if (btn.PointReport)
				{
                    if (AddPointTime(button_ind) != true)
					{
                        return null;
					}
                    return GetPointTime(button_ind);
                }
                
            }
            return null;
		}

        /// <summary>
        /// Creates a default record for the button with IsControl false, and caches it only if the
        /// repository returns a stored object.
        /// </summary>
        public bool AddPointTime(int button_ind)
        {
            PointTime pointTime = new PointTime { ButtonID = button_ind, IsControl = false };
            PointTime pointTimeDat = _buttonsRepository.AddPointTime(pointTime);
            if (pointTimeDat != null)
			{
                PointTimes.Add(pointTimeDat);
                return true;
			}
            return false;
		}

        public bool AddPointTime(PointTime value)
        {
            PointTime pointTimeDat = _buttonsRepository.AddPointTime(value);
            if (pointTimeDat != null)
            {
                PointTimes.Add(pointTimeDat);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Changes only the stored record. The cached PointTimes list is not modified here.
        /// </summary>
        public bool EditPointTime(PointTime value)
        {
            return _buttonsRepository.UpdatePointTime(value);
        }

        public bool DeletePointTime(int button_ind)
        {
            bool res = _buttonsRepository.DeletePointTime(button_ind);
            if (res)
			{
                // Removes every cached record for the button, so duplicates with the same ButtonID
                // are cleared as well.
                PointTimes.RemoveAll(e => e.ButtonID == button_ind);
			}
            return res;
        }
        #endregion PointTime
    }
}
