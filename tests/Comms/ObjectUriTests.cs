/*
 * Checks how ObjectUri builds a path from its parts and how ObjectAddress formats addresses for
 * display. Parts are joined with exactly one slash each, and null parts and stray slashes are
 * dropped. The result gives its chain of prefixes, its parent and its last part, and ancestry is
 * decided by whole segments. Addresses made from display names count as internal, and the leading
 * '#' is left out when they are shown.
 */
using Fenrevel.RennoVex.ClientProtocol;
using Xunit;

namespace Fenrevel.Tests.Comms
{
    public class ObjectUriTests
    {
        [Fact]
        public void PartsAreJoinedWithSingleSeparatorsAndSplitIntoPrefixes()
        {
            // The null part is skipped and the slashes around "b" are dropped, so three segments
            // remain and Uris holds one prefix per segment.
            var uri = ObjectUri.Create("a", null, "/b/", "c");
            Assert.Equal("/a/b/c", uri.ToString());
            Assert.Equal(string.Empty, ObjectUri.Create().ToString());
            Assert.Equal(new[] { "/a", "/a/b", "/a/b/c" }, uri.Uris);
            Assert.Equal(("/a/b", "c"), (uri.Parent, uri.Address));
            Assert.Null(ObjectUri.Create("a").Parent);

            Assert.True(ObjectUri.Create("a").IsAncestorOf("/a/b"));
            // "/ab" begins with the text "/a" but is not under it, so ancestry compares whole
            // segments.
            Assert.False(ObjectUri.Create("a").IsAncestorOf("/ab"));
            Assert.False(ObjectUri.Create().IsAncestorOf("/a"));

            Assert.Equal("/a/filesystem/Config/link.xml", ObjectUri.Create("a").AppendFilePath(@"Config\link.xml").ToString());
            Assert.Equal("ab", ObjectUri.SanitizeAddress(@"a/\b"));
            Assert.Equal(ObjectUri.Create("a", "b"), (ObjectUri)"a/b/");
        }

        [Fact]
        public void InternalAddressesShowWithoutTheirPrefix()
        {
            Assert.Equal("#Server 3", ObjectAddress.FromServerNumber(3));
            Assert.Equal("/#BACnet Server 2", ObjectUri.FromBacnetServerNumber(2).ToString());
            Assert.True(ObjectAddress.IsInternal(ObjectAddress.FromDisplayName("Zone")));
            Assert.False(ObjectAddress.IsInternal(null));

            Assert.Equal("Zone", ObjectAddress.ToAddressDisplay("#Zone"));
            Assert.Equal("10.0.0.5", ObjectAddress.ToAddressDisplay("Lobby", "10.0.0.5"));
            Assert.Equal("Lobby : 10.0.0.5", ObjectAddress.ToNameAddressDisplay("Lobby", "10.0.0.5"));
            Assert.Equal("10.0.0.5 : Lobby", ObjectAddress.ToAddressNameDisplay("Lobby", "10.0.0.5"));
            Assert.Equal("Server 2", ObjectAddress.ToNameAddressDisplay(string.Empty, "#Server 2"));
        }
    }
}
