/*
 * Plain data: the result carries selected disability ids, optional country and city ids and a
 * birth date, and each item is one checkable disability entry.
 */
using System;
using System.Collections.Generic;

namespace PelvoLin.Core.ViewModels.DissabilityInformation
{
    public class DissabilityInformationResultViewModel
    {
        public IEnumerable<int> Dissabilities { get; set; }
        public int? CountryId { get; set; }
        public int? CityId { get; set; }
        /// <summary>
        /// Not nullable, so an unset value is DateTime.MinValue rather than null.
        /// </summary>
        public DateTime DateOfBirth { get; set; }
    }

    public class DissabilityItemViewModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsChecked { get; set; }
        public string Icon { get; set; }
    }
}
