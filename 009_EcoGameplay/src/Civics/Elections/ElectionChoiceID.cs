/*
 * Wraps an int choice number, and equality uses only that number, so equal copies serve as one
 * dictionary key in tallies.
 */
namespace Eco.Gameplay.Civics.Elections
{
    using System;

    /// <summary>Names one choice of an election.</summary>
    public struct ElectionChoiceID : IEquatable<ElectionChoiceID>
    {
        public ElectionChoiceID(int id) { this.Id = id; }

        public int Id { get; }

        public bool Equals(ElectionChoiceID other) => this.Id == other.Id;
        public override bool Equals(object obj) => obj is ElectionChoiceID other && this.Equals(other);
        /// <summary>
        /// The number itself is the hash, so Yes (1) and No (2) never collide.
        /// </summary>
        public override int GetHashCode() => this.Id;
        public override string ToString() => this.Id.ToString();
    }
}
