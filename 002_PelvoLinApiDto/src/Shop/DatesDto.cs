/*
 * Holds one day's opening interval as two nullable TimeSpans, plus an IsEmpty check that is kept
 * out of JSON.
 */
using System;
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.Shop
{
    public class DatesDto
    {
        [JsonPropertyName("from")]
        public TimeSpan? From { get; set; }

        [JsonPropertyName("to")]
        public TimeSpan? To { get; set; }

        [JsonIgnore]
        public bool IsEmpty 
        {
            get
            {
                // A null TimeSpan? gives an empty string from ToString, so IsEmpty is true only
                // when both are null; a zero From prints "00:00:00" and counts as set.
                return string.IsNullOrWhiteSpace(From.ToString()) && string.IsNullOrWhiteSpace(To.ToString());
            }
        }
    }
}
