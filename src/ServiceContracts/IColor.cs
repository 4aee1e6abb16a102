/*
 * Defines the service contract: AddColor appends one color and tick entry, and Schedule, exposed
 * as a JSON POST with wrapped requests, returns every stored entry.
 */
using ConcertLight.DataContracts;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace ConcertLight.ServiceContracts
{
    [ServiceContract]
    public interface IColor
    {
        [OperationContract]
        void AddColor(string colorCode, string tickNumber);

        
        [OperationContract]
        [WebInvoke(Method="POST", BodyStyle=WebMessageBodyStyle.WrappedRequest, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        Schedule Schedule();
    }
}
