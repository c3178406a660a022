/*
 * Web-service proxy for the warehouse SOAP service (the web reference WS_PDA). Url is set by the
 * program from its settings before the first call.
 */
using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace SmartInterFace_BLL.WS_PDA
{
    [WebServiceBinding(Name = "ServiceSoap", Namespace = "http://tempuri.org/")]
    public class Service : SoapHttpClientProtocol
    {
        public Service()
        {
        }

        [SoapDocumentMethod("http://tempuri.org/GetZCStockUpData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public DataSet GetZCStockUpData(string depid, string fittingscodingItem)
        {
            object[] results = this.Invoke("GetZCStockUpData", new object[] { depid, fittingscodingItem });
            return (DataSet)results[0];
        }
    }
}
