/*
 * Fetches ticket data over HTTP. Each public method builds a relative path, either the fixed
 * summaries path or one made from a ticket id, and passes it to the inherited GetAsync with the
 * caller's cancellation token. It then hands the reply and the same token to the inherited
 * HandleResponse, typed to the model the method expects back. The methods keep no state of their
 * own and need no call order, and each one makes a single request.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using SolviTo.DataService.Models.Ticket;

namespace SolviTo.DataService
{
    public class TicketClient : BaseClient
    {
        public TicketClient()
        {
        }

        public async Task<Response<System.Collections.Generic.IEnumerable<TicketSummary>>> GetTicketSummaries(CancellationToken cancellationToken = default)
        {
            // Summaries take no id, so the path is a constant rather than an interpolated string.
            const string uri = "ticket/summaries";

            // ResponseContentRead is the HttpClient option under which a send completes only after
            // the whole response body has been buffered.
            var response = await GetAsync(uri, cancellationToken, HttpCompletionOption.ResponseContentRead);
            // The same token is passed on so that the caller's cancellation also reaches
            // HandleResponse.
            return await HandleResponse<System.Collections.Generic.IEnumerable<TicketSummary>>(response, cancellationToken);
        }

        public async Task<Response<TicketDetail>> GetTicketDetail(int id, CancellationToken cancellationToken = default)
        {
            // The id is inserted as written, so id 42 gives ticket/42, and a zero or negative id
            // still produces a path here.
            var uri = $"ticket/{id}";

            var response = await GetAsync(uri, cancellationToken, HttpCompletionOption.ResponseContentRead);
            return await HandleResponse<TicketDetail>(response, cancellationToken);
        }

        public async Task<Response<System.Collections.Generic.IEnumerable<Message>>> GetTicketMessages(int id, CancellationToken cancellationToken = default)
        {
            // Each sub-resource path adds one segment to the ticket path, so id 42 gives
            // ticket/42/messages; the methods below follow the same pattern.
            var uri = $"ticket/{id}/messages";

            var response = await GetAsync(uri, cancellationToken, HttpCompletionOption.ResponseContentRead);
            return await HandleResponse<System.Collections.Generic.IEnumerable<Message>>(response, cancellationToken);
        }

        public async Task<Response<System.Collections.Generic.IEnumerable<Attachment>>> GetTicketAttachments(int id, CancellationToken cancellationToken = default)
        {
            var uri = $"ticket/{id}/attachments";

            var response = await GetAsync(uri, cancellationToken, HttpCompletionOption.ResponseContentRead);
            return await HandleResponse<System.Collections.Generic.IEnumerable<Attachment>>(response, cancellationToken);
        }

        public async Task<Response<System.Collections.Generic.IEnumerable<Work>>> GetTicketWorklog(int id, CancellationToken cancellationToken = default)
        {
            var uri = $"ticket/{id}/worklog";

            var response = await GetAsync(uri, cancellationToken, HttpCompletionOption.ResponseContentRead);
            return await HandleResponse<System.Collections.Generic.IEnumerable<Work>>(response, cancellationToken);
        }

        public async Task<Response<System.Collections.Generic.IEnumerable<Teamworker>>> GetTicketTeamworkers(int id, CancellationToken cancellationToken = default)
        {
            var uri = $"ticket/{id}/teamworkers";

            var response = await GetAsync(uri, cancellationToken, HttpCompletionOption.ResponseContentRead);
            return await HandleResponse<System.Collections.Generic.IEnumerable<Teamworker>>(response, cancellationToken);
        }
    }
}
