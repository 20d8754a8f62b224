/*
 * Passes a chart-number lookup to the Patient1 data access object and returns its result
 * unchanged.
 */
using QuavaLia.Dao;
using QuavaLia.Dao.Entity;

namespace QuavaLia.Service
{
    public class Patient1Service
    {
        private readonly Patient1Dao _patient1Dao = new Patient1Dao();

        public Patient1Service() { }

        public Patient1 GetPatient1(string chartNo)
        {
            return _patient1Dao.Get(chartNo);
        }
    }
}
