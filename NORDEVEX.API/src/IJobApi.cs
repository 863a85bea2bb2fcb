using NORDEVEX;
using CookComputing.XmlRpc;
using NORDEVEX.API.Definitions;

namespace NORDEVEX.API
{
    /// <summary>
    ///     Job operations
    /// </summary>
    public interface IJobApi
    {
        /// <summary>
        ///     Get jobs by their IDs
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Gets jobs by their IDs. <a href=\"http://help.example/search.html?SearchText=GetJobs\" target=_blank>Read more</a>")]
        Definitions.Job[] GetJobs(int[] jobIds);

        /// <summary>
        ///     Add new job
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Adds new job. <a href=\"http://help.example/search.html?SearchText=AddJob\" target=_blank>Read more</a>")]
        int AddJob(Definitions.Job job);

        /// <summary>
        ///     Update job
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Updates the given job. <a href=\"http://help.example/search.html?SearchText=UpdateJob\" target=_blank>Read more</a>")]
        void UpdateJob(Definitions.Job job);

        /// <summary>
        ///     Delete job by ID
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Deletes a job by ID. <a href=\"http://help.example/search.html?SearchText=DeleteJob\" target=_blank>Read more</a>")]
        int DeleteJob(int jobId);
    }
}
