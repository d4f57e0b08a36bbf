/*
 * Keeps the reports held by the repository, loaded once at construction, and adds new ones.
 * AddReport saves a report through the repository and appends the stored copy to Reports. It then
 * raises OnReport on a thread-pool task, so handlers run off the caller's thread and may run after
 * AddReport has returned true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlarmButtonMonitor.Database;

namespace AlarmButtonMonitor.Events
{
    public class ReportStatusManager
    {
        public delegate void ReportChangeHandler(ReportStatus report);

        public event ReportChangeHandler OnReport;

        private readonly ReportStatusRepository _reportRepository;

        public List<ReportStatus> Reports { get; private set; }

        public ReportStatusManager(ReportStatusRepository repo)
        {
            _reportRepository = repo;
            Reports = _reportRepository.GetReports().ToList();
        }

		public bool AddReport(string phone, bool isFail = true)
        {
            ReportStatus report;

            report = new ReportStatus{
					Phone = phone,
					IsFail = isFail
			};

            // A null result means nothing was stored, so AddReport returns false and raises no
            // event.
            report = _reportRepository.AddReport(report);

            if (report != null)
            {
                Reports.Add(report);

                Task.Run(() => {
                    // Copying the delegate first stops a handler removed between the check and the
                    // call from causing a null invocation.
                    var allReportHandler = this.OnReport;
                    if(allReportHandler == null) return;
                    allReportHandler(report);
                });

                return true;
            }

            return false;
        }
    }
}
