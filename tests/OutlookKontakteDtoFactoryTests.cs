/*
 * Checks how OutlookKontakteDtoFactory turns the current record of an address data set into a
 * contact dto. The salutation in Na1 decides what Na2 holds. With "Herrn Dr.", "Fam." and "Frau",
 * Na2 is a person's name, split at its first space into last name and the rest as first name. With
 * "Herr Dr.", the whole Na2 is a company.
 */
using System.Collections.Generic;
using BpNT;
using BPNOutlookSync.Model;
using Xunit;

namespace BPNOutlookSync.Tests
{
    public class OutlookKontakteDtoFactoryTests
    {
        [Fact]
        public void SortsRowsByTheSalutationInNa1AndSplitsNa2()
        {
            // All four rows share the address fields built by Row, so only Na1 and Na2 differ
            // between cases.
            AutoDataSet ds = new AutoDataSet(new[] { "Na1", "Na2", "Str", "PLZ", "Ort", "EMail1", "WSeite", "Tel", "Fax" },
                new List<string[]> { Row("Herrn Dr.", "Meier Karl Otto"), Row("Fam.", "Schulz Eva"), Row("Herr Dr.", "Meier Consulting"), Row("Frau", "Cher") });
            OutlookKontakteDtoFactory factory = OutlookKontakteDtoFactory.Instance;

            ds.First();
            OutlookKontaktDto person = factory.DtoFromCurrentRow(ds);
            Assert.Equal("Herrn Dr.", person.Title);
            Assert.Equal("Meier", person.LastName);
            Assert.Equal("Karl Otto", person.FirstName);
            Assert.Null(person.Company);
            Assert.Equal("Weg 1", person.Street);
            Assert.Equal("0351 2", person.FaxNumber);

            // DtoFromCurrentRow reads only the record at the cursor, so Next must come before each
            // further read.
            ds.Next();
            OutlookKontaktDto family = factory.DtoFromCurrentRow(ds);
            Assert.Equal("Fam.", family.Title);
            Assert.Equal("Schulz", family.LastName);
            Assert.Equal("Eva", family.FirstName);
            Assert.Null(family.Company);

            ds.Next();
            // Unlike "Herrn Dr.", this salutation is not taken as a person: the whole Na2 goes to
            // Company and both name fields stay null.
            OutlookKontaktDto company = factory.DtoFromCurrentRow(ds);
            Assert.Equal("Meier Consulting", company.Company);
            Assert.Null(company.LastName);
            Assert.Null(company.FirstName);
            Assert.Equal("Weg 1", company.Street);

            ds.Next();
            OutlookKontaktDto noSpace = factory.DtoFromCurrentRow(ds);
            // With no space in Na2, the whole text becomes the last name and the first name is
            // empty, not null.
            Assert.Equal("Cher", noSpace.LastName);
            Assert.Equal(string.Empty, noSpace.FirstName);
        }

        private static string[] Row(string na1, string na2)
        {
            // Values follow the field names given to the data set, so the last one, Fax, is the
            // one checked as FaxNumber.
            return new[] { na1, na2, "Weg 1", "01067", "Dresden", "post@example.org", "www.example.org", "0351 1", "0351 2" };
        }
    }
}
