/*
 * Pins down ObjectDecoder's text: null becomes "Null", a value such as 42 prints through its own
 * ToString, a class prints each property as "{Name : value} " with null values as Null, and a list
 * prints each item followed by a space.
 */
using SetupRST.Tools;
using System.Collections.Generic;
using Xunit;

namespace SetupRST.Tests
{
    public class ObjectDecoderTests
    {
        private readonly ObjectDecoder _decoder = new ObjectDecoder();

        [Fact]
        public void DecodeObjDataPrintsNullAndTypesWithTheirOwnToStringAsIs()
        {
            Assert.Equal("Null", _decoder.DecodeObjData(null));
            Assert.Equal("42", _decoder.DecodeObjData(42));
        }

        [Fact]
        public void DecodeObjDataPrintsAClassByItsPropertiesAndANullPropertyAsNull()
        {
            // Each property is followed by a space, so the result ends with one trailing space.
            Assert.Equal("{Id : 7} {Name : Null} ", _decoder.DecodeObjData(new Item { Id = 7 }));
        }

        [Fact]
        public void DecodeObjDataPrintsAListItemByItem()
        {
            var list = new List<object> { 1, new Item { Id = 2, Name = "two" } };

            // 1 gives "1 ", and the item gives "{Id : 2} {Name : two} " plus the list's space,
            // hence the two trailing spaces.
            Assert.Equal("1 {Id : 2} {Name : two}  ", _decoder.DecodeObjData(list));
        }

        /// <summary>
        /// Public so LoggerTests can log an instance of it.
        /// </summary>
        public class Item
        {
            public int Id { get; set; }
            public string Name { get; set; }
        }
    }
}
