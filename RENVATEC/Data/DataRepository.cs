using System;
using Breeze.WebApi;
using Newtonsoft.Json.Linq;
using RENVATEC.Data.Interfaces;

namespace RENVATEC.Data
{
    /// <summary>Saves Breeze's save bundles through the data service.</summary>
    public class DataRepository
    {
        private readonly IMMSDataService dataService;

        public DataRepository(IMMSDataService dataService)
        {
            this.dataService = dataService;
        }

        public SaveResult SaveChanges(JObject saveBundle)
        {
            throw new NotImplementedException();
        }
    }
}
