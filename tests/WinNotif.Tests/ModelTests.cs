/*
 * Checks Author.DOB and the FirstNCharacters string extension on small hand-built values.
 */
using System;
using System.Globalization;
using WinNotif.Helpers;
using WinNotif.Models;
using Xunit;

namespace WinNotif.Tests
{
    public class ModelTests
    {
        [Fact]
        public void DOBNeedsAllThreePartsAndAValidDate()
        {
            // Invariant culture formats dates month first, so the expected string does not depend
            // on the machine's settings.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Assert.Equal("04/23/1564", new Author() { BirthDay = 23, BirthMonth = 4, BirthYear = 1564 }.DOB);
            Assert.Equal(string.Empty, new Author() { BirthDay = 23, BirthMonth = 4 }.DOB);
            // April has 30 days, so day 31 makes building the date throw instead of giving an
            // empty string.
            Assert.Throws<ArgumentOutOfRangeException>(() => new Author() { BirthDay = 31, BirthMonth = 4, BirthYear = 1564 }.DOB);
        }

        [Fact]
        public void FirstNCharactersCutsLongTextOnly()
        {
            Assert.Equal("Brev", "Brevity".FirstNCharacters(4));
            Assert.Equal("Brevity", "Brevity".FirstNCharacters(255));
            Assert.Throws<ArgumentOutOfRangeException>(() => "Brevity".FirstNCharacters(-1));
        }
    }
}
