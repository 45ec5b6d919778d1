/*
 * Calls the ssrs endpoints: one GET lists reports, and two POSTs send a request object and read
 * back a PDF or EMF response.
 */
using SolviTo.DataService.Ssrs;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace SolviTo.DataService
{
    public partial class DataServiceClient : BaseClient
    {
        /// <summary>
        /// Get list of SSRS reports.
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<Response<IEnumerable<ReportItem>>> SsrsReportList(CancellationToken cancellationToken = default)
        {
            // Takes no parameters; the whole report list comes back from one GET.
            var requestUri = "ssrs";
            var response = await GetAsync(requestUri, cancellationToken);
            return await HandleResponse<IEnumerable<ReportItem>>(response, cancellationToken);

        }

        /// <summary>
        /// Posts the request object to ssrs/pdf through PostAsJsonAsync and passes the reply to
        /// HandleResponse, typed as PdfResponse.
        /// </summary>
        public async Task<Response<PdfResponse>> SsrsGeneratePdf(PdfRequest request, CancellationToken cancellationToken = default)
        {
            var requestUri = "ssrs/pdf";
            var response = await PostAsJsonAsync(requestUri, request, cancellationToken);
            return await HandleResponse<PdfResponse>(response, cancellationToken);

        }

        /// <summary>
        /// Same flow as SsrsGeneratePdf, but against ssrs/emf with EmfRequest and EmfResponse.
        /// </summary>
        public async Task<Response<EmfResponse>> SsrsGenerateEmf(EmfRequest request, CancellationToken cancellationToken = default)
        {
            var requestUri = "ssrs/emf";
            var response = await PostAsJsonAsync(requestUri, request, cancellationToken);
            return await HandleResponse<EmfResponse>(response, cancellationToken);

        }
    }
}
