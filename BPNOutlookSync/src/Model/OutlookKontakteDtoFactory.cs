/*
 * Turns the current row of an AutoDataSet into an OutlookKontaktDto, choosing the mapping by the
 * salutation in field Na1. DtoFromCurrentRow checks Na1 against two fixed lists built once in the
 * private constructor. A person salutation or the family salutation leads to
 * PersonenDtoFromCurrentRow, which splits Na2 into last and first name. Any other value is treated
 * as a company, and Na2 goes whole into Company. The single instance is created on the first
 * access of Instance and reused afterwards, so all callers share the same lists.
 */
using System;
using BpNT;
using System.Collections.Generic;

namespace BPNOutlookSync.Model
{
    public class OutlookKontakteDtoFactory
    {
        private static OutlookKontakteDtoFactory instance;

        public static OutlookKontakteDtoFactory Instance
        {
            get
            {
                if( instance == null )
                    instance = new OutlookKontakteDtoFactory();
                return instance;
            }
        }

        /// <summary>
        /// List.Contains matches exactly, case and spacing included, so a value such as "Herr Dr."
        /// or "herr" is in neither list and yields a company contact.
        /// </summary>
        private IList<string> personTitles;
        private IList<string> famTitles;
        
        private OutlookKontakteDtoFactory()
        {
            personTitles = new List<string>() {
                "Herr", 
                "Herrn",
                "Herrn Dr.",
                "Herrn Dr. med.",
                "Herrn Dipl.-Ing.",
                "Frau",
                "Frau Dr.",
            };

            famTitles = new List<string>() { 
                "Fam.",
           };
        }

        /// <summary>
        /// Na1 is read here only to choose the mapping; the chosen mapper reads it again into
        /// Title.
        /// </summary>
        public OutlookKontaktDto DtoFromCurrentRow(AutoDataSet ds)
        {
            string title = Convert.ToString(ds.Fields["Na1"].Value);

            // Person da Anrede vorhanden
            if (personTitles.Contains(title))
                return PersonenDtoFromCurrentRow(ds);

            // Familie da Anrede "Fam."
            if (famTitles.Contains(title))
                return FamDtoFromCurrentRow(ds);

            // Keine bekannte Anrede, wir unterstellen Firma
            return FirmaDtoFromCurrentRow(ds);
        }

        /// <summary>
        /// Na2 is read as last name, a space, then first name; Company stays unset for people and
        /// families.
        /// </summary>
        protected OutlookKontaktDto PersonenDtoFromCurrentRow(AutoDataSet ds)
        {
            string na2 = Convert.ToString(ds.Fields["Na2"].Value);

            return new OutlookKontaktDto
            {
                Title = Convert.ToString(ds.Fields["Na1"].Value),
                FirstName = GetFirstNameFromNa2(na2),
                LastName = GetLastNameFromNa2(na2),
                Street = Convert.ToString(ds.Fields["Str"].Value),
                PostalCode = Convert.ToString(ds.Fields["PLZ"].Value),
                City = Convert.ToString(ds.Fields["Ort"].Value),
                EmailAddress = Convert.ToString(ds.Fields["EMail1"].Value),
                WebPage = Convert.ToString(ds.Fields["WSeite"].Value),
                TelephoneNumber = Convert.ToString(ds.Fields["Tel"].Value),
                FaxNumber = Convert.ToString(ds.Fields["Fax"].Value)
            };
        }

        private OutlookKontaktDto FamDtoFromCurrentRow(AutoDataSet ds)
        {
            // Aufbau der Na2 bei Fam ist wie eine Person 
            return PersonenDtoFromCurrentRow(ds);
        }

        /// <summary>
        /// Na2 holds the whole company name and is not split, so FirstName and LastName stay unset.
        /// </summary>
        private OutlookKontaktDto FirmaDtoFromCurrentRow(AutoDataSet ds)
        {
            return new OutlookKontaktDto
            {
                Title = Convert.ToString(ds.Fields["Na1"].Value),
                Company = Convert.ToString(ds.Fields["Na2"].Value),
                Street = Convert.ToString(ds.Fields["Str"].Value),
                PostalCode = Convert.ToString(ds.Fields["PLZ"].Value),
                City = Convert.ToString(ds.Fields["Ort"].Value),
                EmailAddress = Convert.ToString(ds.Fields["EMail1"].Value),
                WebPage = Convert.ToString(ds.Fields["WSeite"].Value),
                TelephoneNumber = Convert.ToString(ds.Fields["Tel"].Value),
                FaxNumber = Convert.ToString(ds.Fields["Fax"].Value)
            };
        }

        protected string GetFirstNameFromNa2(string na2)
        {
            return GetSplitPart(na2, 1);
        }

        protected string GetLastNameFromNa2(string na2)
        {
            return GetSplitPart(na2, 0);
        }

        /// <summary>
        /// Splits at the first space only, into at most two parts. "Meier Anna Lena" gives
        /// ["Meier", "Anna Lena"], so index 0 is "Meier" and index 1 is "Anna Lena". "Meier" gives
        /// one part, so index 1 returns an empty string.
        /// </summary>
        protected string GetSplitPart(string str, int idx)
        {
            string[] arr = str.Split(new char[]{' '}, 2);

            if (idx >= arr.Length)
                return string.Empty;

            return arr[idx];
        }

    }
}
