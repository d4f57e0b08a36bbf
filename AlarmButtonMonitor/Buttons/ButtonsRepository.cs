/*
 * Stores alarm buttons and their point-time records in a SQLite file. The generic Get, Select,
 * Insert, Update and Delete calls inherited from the base class do the SQL work. The constructor
 * must run before any query: it opens ButtonDatabase.db in the data folder with WAL journaling and
 * incremental auto-vacuum, and registers both tables. Buttons are converted between ItemButton and
 * ButtonDto on every call, while PointTime rows are stored as they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using AlarmButtonMonitor.Buttons.Database;
using AlarmButtonMonitor.Utils;
using SqlTableAssistant;
using SqlTableAssistant.Dommel;
using SqlTableAssistant.Interface;
using SqlTableAssistant.SQLite;

namespace AlarmButtonMonitor.Buttons
{
    public class ButtonsRepository : DatabaseSqlite
    {
        public ButtonsRepository()
        {
            FluentMapperConfig.Initialize();

            SQLiteConfig sqlconfig = new SQLiteConfig(PathHelper.PathData, "ButtonDatabase.db")
                .SetJournalMode("WAL")
                .SetAutoVacuum("INCREMENTAL");
            SetConfig(sqlconfig);

            InitTables(new SchemasTable[]
            {
                new ButtonTable(),
                new PointTimeTable(),
            });
        }

        


        #region Buttons

        public IEnumerable<ItemButton> GetButtons()
        {
            // Rows whose ToButton conversion returns null are dropped, so the result can hold
            // fewer items than the table.
            return this.GetAll<ButtonDto>().Select(e => e.ToButton()).Where(e => e != null);
        }

        public ItemButton GetButton(int index)
        {
            return this.Get<ButtonDto>(index)?.ToButton();
        }

        public ItemButton GetButton(string device_id)
        {
            // Only app rows (IsApp true) match here, whereas GetPhone matches only non-app rows by
            // Phone1; with duplicates the first row returned wins.
            var result = this.Select<ButtonDto>(e => ((e.IsApp == true) && (e.DeviceID == device_id))).FirstOrDefault();
            return result?.ToButton();
        }

        public ItemButton GetPhone(string phone)
        {
            var result = this.Select<ButtonDto>(e => ((e.IsApp == false) && (e.Phone1 == phone))).FirstOrDefault();
            return result?.ToButton();
        }

        public ItemButton AddButton(ItemButton value)
        {
            // The new index is written back only when InsertAsIndex yields a long above zero, e.g.
            // 42 sets value.Index to 42; otherwise null is returned and Index stays unchanged.
            if (this.InsertAsIndex(value.ToDto()) is long index)
            {
                if (index > 0)
                {
                    value.Index = (int)index;
                    return value;
                }

            }
            return null;
        }

        public bool UpdateButton(ItemButton value)
        {
            return this.Update(value.ToDto());
        }

        public bool DeleteButton(int index)
        {
            return this.Delete<ButtonDto>(e => e.Index == index);
        }

        public bool DeleteButton(string device_id)
        {
            // Removes every row with this DeviceID, whether or not it is an app row.
            return this.Delete<ButtonDto>(e => e.DeviceID == device_id);
        }
        #endregion

        #region PointTime

        public IEnumerable<PointTime> GetPointTimes()
        {
            return this.GetAll<PointTime>();
        }

        public PointTime GetPointTime(int index)
        {
            return this.Get<PointTime>(index);
        }

        public PointTime GetPointTimeBtnId(int id)
        {
            return this.First<PointTime>(e => e.ButtonID == id);
        }

        public PointTime AddPointTime(PointTime value)
        {
            // Follows the same rule as AddButton, but inserts the PointTime itself rather than a
            // DTO.
            if (this.InsertAsIndex(value) is long index)
            {
                if (index > 0)
                {
                    value.Index = (int)index;
                    return value;
                }

            }
            return null;
        }

        public bool UpdatePointTime(PointTime value)
        {
            return this.Update(value);
        }

        public bool DeletePointTime(int button_id)
        {
            // Matches on ButtonID rather than the row index, so it removes every point-time row
            // for that button.
            return this.Delete<PointTime>(e => e.ButtonID == button_id);
        }
        #endregion
    }
}
