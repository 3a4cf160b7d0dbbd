/*
 * Tests the equality rules of the TrackIt data model. An id of zero or null and a null navigation
 * match anything. A Parameter compares its type, its type id and its value text. A Measurement
 * compares its date and holds its parameters by reference. Limits that differ only in Name and Id
 * count as equal.
 */
using System;
using System.Linq;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using Xunit;

namespace MIMENIX.Tests.TrackitDataModel
{
    public class EqualityTests
    {
        [Fact]
        public void IdEquals_ZeroOrMissingMatchesAnything()
        {
            // Zero or null on the left side matches any id, while two nonzero ids must be equal.
            Assert.True(0L.IdEquals(5L));
            Assert.True(5L.IdEquals(5L));
            Assert.False(3L.IdEquals(5L));
            Assert.True(((long?)null).IdEquals(7L));
            Assert.True(((ParameterType)null).NavigationEquals(new ParameterType("Energy")));
        }

        [Fact]
        public void Parameter_ComparesValueTextAndType()
        {
            var energy = new ParameterType("Energy", ParameterValueType.Double, 1) { Id = 4 };
            // A type id of 4 matches the type whose Id is 4. The double 6.0 compares equal to the
            // text "6", while the texts "6" and "6.0" differ.
            Assert.Equal(new Parameter(energy, 6.0), new Parameter(4L, "6"));
            Assert.NotEqual(new Parameter(energy, "6"), new Parameter(energy, "6.0"));
            Assert.NotEqual(new Parameter(energy, 6.0), new Parameter(5L, 6.0));
            // Having the same name is not enough when the value types differ.
            Assert.NotEqual(new Parameter(energy, 6.0), new Parameter(new ParameterType("Energy", ParameterValueType.String), 6.0));
            // Types differing only in precision are the same type.
            Assert.Equal(energy, new ParameterType("Energy", ParameterValueType.Double, 3));
        }

        [Fact]
        public void Measurement_EqualOnDateLinksAndParameterInstances()
        {
            var date = new DateTime(2020, 1, 2, 3, 4, 5);
            var type = new ParameterType("FFF", ParameterValueType.Boolean);
            var shared = new Parameter(type, true);
            // The two measurements differ in Guid and in the 60-minute offset, yet they are equal,
            // so neither field takes part in equality. The offset only shifts DateLocal: 03:04:05
            // plus 60 minutes is 04:04:05.
            var first = new Measurement(date, TimeSpan.FromMinutes(60)) { Guid = "a" };
            var second = new Measurement(date) { Guid = "b" };
            first.Parameters.Add(shared);
            second.Parameters.Add(shared);
            Assert.Equal(first, second);
            // Equal measurements must also give equal hash codes, so that sets and dictionaries
            // treat them as one.
            Assert.Equal(first.GetHashCode(), second.GetHashCode());
            Assert.Equal(new DateTime(2020, 1, 2, 4, 4, 5), first.DateLocal);

            // Parameter sets hold references: an equal but distinct parameter is not contained.
            var third = new Measurement(date);
            third.Parameters.Add(new Parameter(type, true));
            Assert.NotEqual(first, third);
            // A date just one second later is enough to make the measurements differ.
            Assert.NotEqual(first, new Measurement(date.AddSeconds(1)) { Parameters = { shared } });
        }

        [Fact]
        public void Limit_EqualLimitsWithOtherNamesAreOneInASet()
        {
            // The two limits share their bounds but differ in Name and Id. Distinct keeps only one
            // of them, so both Equals and GetHashCode ignore Name and Id.
            var first = new Limit((long?)null, null, null, null, null) { Name = "A", Id = 1, LowerLimit = -2, UpperLimit = 2 };
            var second = new Limit((long?)null, null, null, null, null) { Name = "B", Id = 2, LowerLimit = -2, UpperLimit = 2 };
            Assert.Single(new[] { first, second }.Distinct());
        }
    }
}
