/*
 * Maps a post with id, date, slug, link, rendered title and content, and embedded featured media
 * with image sizes and file.
 */
using System;
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto
{
    public class WpPostDto
    {
        [JsonPropertyName("id")]
        public long Id { get; set; }

        [JsonPropertyName("date")]
        public DateTimeOffset Date { get; set; }

        [JsonPropertyName("slug")]
        public string Slug { get; set; }

        /// <summary>
        /// Link is deserialized into a Uri, so the value must form a valid URI.
        /// </summary>
        [JsonPropertyName("link")]
        public Uri Link { get; set; }

        /// <summary>
        /// Title and Content both wrap the text under a "rendered" key, and Content adds a
        /// protected flag.
        /// </summary>
        [JsonPropertyName("title")]
        public GuidClass Title { get; set; }

        [JsonPropertyName("content")]
        public Content Content { get; set; }
       
        /// <summary>
        /// The "_embedded" object is present only when the response includes embedded data, so
        /// Embed can be null.
        /// </summary>
        [JsonPropertyName("_embedded")]
        public Embedded Embed { get; set; }
    }

    public class Embedded
    {
        /// <summary>
        /// Featured media comes as an array that can be null or empty, so indexing [0] needs a
        /// length check.
        /// </summary>
        [JsonPropertyName("wp:featuredmedia")]
        public WpFeaturedmedia[] WpFeaturedmedia { get; set; }         
    }

    public class WpFeaturedmedia
    {
        [JsonPropertyName("media_details")]
        public MediaDetails MediaDetails { get; set; }
    }
  
    public class MediaDetails
    {
        /// <summary>
        /// Width and height are longs, and File holds the media file name string.
        /// </summary>
        [JsonPropertyName("width")]
        public long Width { get; set; }

        [JsonPropertyName("height")]
        public long Height { get; set; }

        [JsonPropertyName("file")]
        public string File { get; set; }
    }

    public class Content
    {
        [JsonPropertyName("rendered")]
        public string Rendered { get; set; }

        /// <summary>
        /// Protected is false unless the JSON sets it true.
        /// </summary>
        [JsonPropertyName("protected")]
        public bool Protected { get; set; }
    }

    public class GuidClass
    {
        [JsonPropertyName("rendered")]
        public string Rendered { get; set; }
    }
}
