using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TorsaLin.Data;
using TorsaLin.Data.Objects.Ticket;
using SolviTo.DataService;
using SolviTo.DataService.Models.Ticket;
using TicketSummary = TorsaLin.Data.Objects.Ticket.TicketSummary;

namespace TorsaLin.DataService
{
    /// <summary>
    /// Fetches ticket data through a TicketClient. UpdateTicketSummaries stores its result in
    /// BusinessLayer instead of returning it, while the other methods return one ticket's detail,
    /// teamworkers, messages, attachments or work log by ID. Each method awaits the inherited Login
    /// first, turns a DataServiceException into a localized Exception, and treats any non-Success
    /// status as no data: the summary update leaves the stored list alone, and the getters return
    /// null.
    /// </summary>
    public class TicketProvider : SolviToProvider<TicketClient>
    {
        /// <summary>
        /// The configuration arrives through an as cast, so a configuration of another type reaches
        /// the base constructor as null.
        /// </summary>
        public TicketProvider() : base(Helpers.Settings.AppConfiguration as SolviToConfiguration)
        {
        }

        public async Task UpdateTicketSummaries(CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                await Login(cancellationToken);
                var response = await _client.GetTicketSummaries(cancellationToken);

                // A non-Success status returns quietly and leaves whatever BusinessLayer already
                // holds; only a Success response replaces it.
                if (response.StatusCode != ResponseStatusCode.Success)
                {
                    return;
                }

                // Select is lazy, so the copy into the app's TicketSummary type, chosen by the
                // alias over the SolviTo model, runs only when the sequence is enumerated, which
                // is up to Replace.
                BusinessLayer.Replace(response.Content.Select(x => new TicketSummary
                {
                    ID = x.ID,
                    Title = x.Title,
                    Created = x.Created,
                    Modified = x.Modified,
                    CustomerName = x.CustomerName,
                    Messages = x.Messages,
                    Started = x.Started,
                    Closed = x.Closed
                }));
            }

            catch (DataServiceException ex)
            {
                // A login failure raised as a plain Exception is not caught here and reaches the
                // caller unchanged.
                throw new Exception(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode));
            }
        }

        public async Task<TicketDetail> GetTicketDetail(int id, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                await Login(cancellationToken);
                var response = await _client.GetTicketDetail(id, cancellationToken);
                
                // Only a Success status returns the content; any other status skips to the null
                // return below, so callers must check for null.
                if (response.StatusCode == ResponseStatusCode.Success)
                {
                    return response.Content;
                }
            }

            catch (DataServiceException ex)
            {
                throw new Exception(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode));
            }

            // Null here means a non-Success response, not an exception.
            return null;
        }

        public async Task<IEnumerable<Teamworker>> GetTicketTeamworkers(int id, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                await Login(cancellationToken);
                var response = await _client.GetTicketTeamworkers(id, cancellationToken);

                // As in GetTicketDetail, the server's collection is returned as is on Success and
                // null otherwise.
                if (response.StatusCode == ResponseStatusCode.Success)
                {
                    return response.Content;
                }
            }

            catch (DataServiceException ex)
            {
                throw new Exception(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode));
            }

            return null;
        }

        public async Task<IEnumerable<Message>> GetTicketMessages(int id, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                await Login(cancellationToken);
                var response = await _client.GetTicketMessages(id, cancellationToken);

                // Messages follow the same rule: content on Success, null for any other status.
                if (response.StatusCode == ResponseStatusCode.Success)
                {
                    return response.Content;
                }
            }

            catch (DataServiceException ex)
            {
                throw new Exception(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode));
            }

            return null;
        }

        public async Task<IEnumerable<Attachment>> GetTicketAttachments(int id, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                await Login(cancellationToken);
                var response = await _client.GetTicketAttachments(id, cancellationToken);

                // Attachments follow the same rule: content on Success, null for any other status.
                if (response.StatusCode == ResponseStatusCode.Success)
                {
                    return response.Content;
                }
            }

            catch (DataServiceException ex)
            {
                throw new Exception(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode));
            }

            return null;
        }

        public async Task<IEnumerable<Work>> GetTicketWorklog(int id, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                await Login(cancellationToken);
                var response = await _client.GetTicketWorklog(id, cancellationToken);

                // The work log follows the same rule: content on Success, null for any other
                // status.
                if (response.StatusCode == ResponseStatusCode.Success)
                {
                    return response.Content;
                }
            }

            catch (DataServiceException ex)
            {
                throw new Exception(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode));
            }

            // Null on a non-Success status, like the other ticket getters.
            return null;
        }
    }
}
