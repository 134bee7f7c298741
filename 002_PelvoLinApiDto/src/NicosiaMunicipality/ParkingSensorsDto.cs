/*
 * Wraps a list of parking sensor records under "data", together with an error flag.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.NicosiaMunicipality
{
    public class ParkingSensorsDto
    {
        [JsonPropertyName("data")]
        public IEnumerable<ParkingSensorsObject> Data { get; set; }

        /// <summary>
        /// error has no JsonPropertyName, so under default options it binds only to a key spelled
        /// exactly "error".
        /// </summary>
        public bool error { get; set; }
    }
}
