/*
 * Checks ObjectSerialize's text form, in which each byte becomes two lowercase hex digits followed
 * by '|', and its object round trip. Unserializable or null input gives an empty string, and bytes
 * that do not deserialize raise an Exception with a fixed message.
 */
using System;
using VelraRo;
using Xunit;

namespace GLCDView.Tests
{
    public class ObjectSerializeTests
    {
        /// <summary>
        /// Has no serializable marking, so ObjectToString cannot serialize it.
        /// </summary>
        private class NotSerializable
        {
        }

        [Fact]
        public void ObjectsAndBytesTurnIntoHexTextAndBack()
        {
            Assert.Equal("01|11|23|4f|", ObjectSerialize.ByteArrayToString(new byte[] { 0x01, 0x11, 0x23, 0x4f }));
            Assert.Equal(new byte[] { 0x01, 0x11, 0x23, 0x4f }, ObjectSerialize.StringToByteArray("01|11|23|4f|"));

            var text = ObjectSerialize.ObjectToString(new[] { 3, 1, 4 });
            Assert.Matches("^([0-9a-f]{2}\\|)+$", text);
            Assert.Equal(new[] { 3, 1, 4 }, ObjectSerialize.StringToObject(text));
        }

        [Fact]
        public void WhatCannotBeSerializedOrDeserializedIsReported()
        {
            Assert.Equal(string.Empty, ObjectSerialize.ObjectToString(new NotSerializable()));
            Assert.Equal(string.Empty, ObjectSerialize.ObjectToString(null));

            var error = Assert.Throws<Exception>(() => ObjectSerialize.StringToObject("01|02|03|"));
            Assert.Equal("Object not deserializable!", error.Message);
        }
    }
}
