/*
 * Plain data holder for a movie's name, description and index, all settable strings.
 */
using GarnoNia;
using System;

namespace GarnoNia.Pages
{
    public class Movie {
        public string Name { get; set; }
        public string Description { get; set; }

        public string Index { get; set; }
        /// <summary>
        /// Index is left unset here and stays null until assigned.
        /// </summary>
        public Movie(string name, string des) {
            Name = name;
            Description = des;
        }
    }
}
