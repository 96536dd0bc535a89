/*
 * Carries a page number and size, an optional sort order and query text, and optional client ids
 * for an enrollment search.
 */
using System;
using System.Runtime.Serialization;

namespace CyvaTro.Contracts.Models.MyCard
{
    public class EnrollmentSearchRequest
    {
        [DataMember]
        public int PageNumber { get; set; }

        [DataMember]
        public int PageSize { get; set; }

        [DataMember]
        public string? SortOrder { get; set; }

        [DataMember]
        public string? Query { get; set; }

        [DataMember]
        public Guid[]? ClientIds { get; set; }
    }
}
