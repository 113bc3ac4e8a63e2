/*
 * Exercises the library's small value types and helpers, one behaviour per test. These are Maybe
 * and Result as LINQ-enumerable containers, the CommandQueue that hands items between threads,
 * disposables and temp files, guard and formatting extensions, keyboard shortcuts, embedded
 * resources, exception texts, memory logging, and image-processing results. Tests assert only on
 * returned values, texts and side effects, except the logging test, which reconfigures log4net for
 * the whole process.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using log4net.Appender;
using log4net.Config;
using Mars.Common.Exceptions;
using Mars.Common.Logging;
using Mars.Common.Processing;
using Mars.Common.Profiles;
using Mars.Common.Tools;
using Xunit;

namespace Mars.Common.Tests
{
    public class ValueTests
    {
        [Fact]
        public void MaybeComposesWithLinqAndKeepsNothingApart()
        {
            // Two from clauses compile to SelectMany, so Maybe must support it. Two values give
            // the one-element sequence {5}, and Nothing on either side gives an empty one.
            var sum = from a in Maybe.From(2) from b in 3.ToMaybe() select a + b;
            Assert.Equal(new[] { 5 }, sum);
            Assert.Empty(from a in Maybe.From(2) from b in Maybe<int>.Nothing select a + b);

            // The implicit conversion turns null into Nothing, while Maybe.From(null) counts as
            // holding a value, so the two paths differ on null.
            Maybe<string> none = (string)null;
            Assert.True(none.IsNothing);
            Assert.True(Maybe.From<string>(null).HasValue);
            Assert.Equal("fallback", none.WithDefault("fallback"));
            // Reading Value from Nothing throws instead of returning a default.
            Assert.Throws<InvalidOperationException>(() => none.Value);
            Assert.Equal(4, Maybe.From("four").Map(s => s.Length).Value);
            Assert.Equal("some 4", Maybe.From(4).Match(v => "some " + v, () => "none"));
            // Equality compares contents, so two separately built Maybes holding 4 are equal.
            Assert.Equal(Maybe.From(4), 4.ToMaybe());
            Assert.NotEqual(Maybe.From(4), Maybe<int>.Nothing);
        }

        [Fact]
        public void ResultHoldsAValueOrAnError()
        {
            // Implicit conversions build an ok Result from a value and an error Result from an
            // exception.
            Result<int> ok = 5;
            Result<int> error = new InvalidOperationException("bad");
            Assert.True(ok.IsOk);
            // An ok Result enumerates as its single value and an error Result as an empty
            // sequence.
            Assert.Equal(new[] { 5 }, ok);
            Assert.True(error.IsError);
            Assert.Empty(error);
            Assert.Equal("bad", error.Error.Message);
        }

        [Fact]
        public void CommandQueueHandsItemsAcrossThreadsInOrder()
        {
            var queue = new CommandQueue<string>();
            // TryGet gives null on an empty queue instead of waiting.
            Assert.Null(queue.TryGet());
            var taken = new List<string>();
            // The consumer may call Get before any Put, so Get has to wait for an item.
            var consumer = new Thread(() => { taken.Add(queue.Get()); taken.Add(queue.Get()); });
            consumer.Start();
            queue.Put("first");
            queue.Put("second");
            // The 5 s limit turns a hang into a failure instead of a stuck run.
            Assert.True(consumer.Join(5000));
            Assert.Equal(new[] { "first", "second" }, taken);
        }

        [Fact]
        public void DisposablesRunOnceAndTempFilesAreDeleted()
        {
            var order = new List<string>();
            var once = new Disposable(() => order.Add("once"));
            once.Dispose();
            // The second Dispose adds nothing, which is why "once" appears only once in the order.
            once.Dispose();
            var all = new AggregatedDisposable();
            all.Add(new Disposable(() => order.Add("first added")));
            all.Add(new Disposable(() => order.Add("last added")));
            // The aggregate disposes in reverse order of adding, last added first.
            all.Dispose();
            Assert.Equal(new[] { "once", "last added", "first added" }, order);

            string path;
            using (var temp = new TempFile())
            {
                path = temp.Path;
                using (var stream = temp.GetStream())
                    stream.WriteByte(1);
                // The file exists while the TempFile is alive and is gone after its Dispose.
                Assert.True(File.Exists(path));
            }
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void SmallHelpersFollowTheirRules()
        {
            var indexed = new List<string>();
            // ForEach passes a zero-based index alongside each item.
            new[] { "a", "b" }.ForEach((item, index) => indexed.Add(item + index));
            Assert.Equal(new[] { "a0", "b1" }, indexed);
            Assert.Equal(new object[] { 1, 2 }, new[] { 1, 2 }.ToObjectArray());

            Assert.Throws<ArgumentNullException>(() => ((object)null).NotNull("value"));
            Assert.Throws<ArgumentNullException>(() => "".NotNullOrEmpty("value"));
            // The upper bound is inclusive: 11 throws while 10 passes.
            Assert.Throws<ArgumentOutOfRangeException>(() => 11.InRange(0, 10, "value"));
            10.InRange(0, 10, "value");

            // Whitespace-only strings count as empty here.
            Assert.True(" ".IsNullOrEmpty());
            Assert.Null(" ".NullIfEmpty());
            Assert.Equal("Word", "word".Capitalize());
            // Capitalize maps null to an empty string rather than throwing.
            Assert.Equal("", ((string)null).Capitalize());

            Assert.Equal("640x480 px", new Size(640, 480).Format());
            Assert.Equal("640x480", new Size(640, 480).Format(false));
            // 1536 bytes is 1.5 KB and is shown as "2 KB", while anything under 1 KB is shown as
            // "<1 KB".
            Assert.Equal("2 KB", 1536L.FmtLengthKB());
            Assert.Equal("<1 KB", 100L.FmtLengthKB());
            Assert.Equal("500 B", 500L.FmtLength());
            // FmtLength picks the unit from the size: 500 stays in bytes and 3 × 1024 × 1024
            // becomes 3 MB.
            Assert.Equal("3 MB", (3L * 1024 * 1024).FmtLength());
            Assert.Equal("1.50", 1.5f.Format(2));

            var validator = new FileNameValidator();
            Assert.True(validator.ValidateFileName("report 1.txt"));
            Assert.False(validator.ValidateFileName("a/b"));
            // The validator rejects names containing a listed character such as "/".
            Assert.Contains("/", validator.InvalidFileNameChars);
        }

        [Fact]
        public void ShortcutManagerRunsTheHandlerOfTheExactKeys()
        {
            var manager = new ShortcutManager();
            var runs = 0;
            manager.AddShortcut(Keys.Control | Keys.S, () => runs++);
            Assert.True(manager.Handle(Keys.Control | Keys.S));
            // Only the exact key combination matches, so plain S is not handled and the count
            // stays 1.
            Assert.False(manager.Handle(Keys.S));
            Assert.Equal(1, runs);
            // Registering the same keys a second time throws instead of replacing the handler.
            Assert.Throws<ArgumentException>(() => manager.AddShortcut(Keys.Control | Keys.S, () => { }));
        }

        [Fact]
        public void ResourceStreamIsFoundUnderTheTypesNamespace()
        {
            // The resource name is resolved under the given type's namespace; a name that is not
            // found gives null rather than an exception.
            using (var stream = Resource.GetStream(typeof(ExceptionFormatter), "TxtRes.resources"))
                Assert.NotNull(stream);
            Assert.Null(Resource.GetStream(typeof(ExceptionFormatter), "absent.png"));
        }

        [Fact]
        public void ExceptionTextsNameTheirCauses()
        {
            Exception thrown;
            try
            {
                throw new InvalidOperationException("outer", new ArgumentException("inner"));
            }
            catch (Exception ex)
            {
                thrown = ex;
            }
            var text = ExceptionFormatter.Format(thrown);
            // Inner exceptions are written before the outer one, which follows the "(Outer
            // Exception)" marker.
            Assert.True(text.IndexOf("inner") < text.IndexOf("(Outer Exception)"));
            Assert.Contains("Exception Type:           System.InvalidOperationException", text);
            Assert.Contains(nameof(ExceptionTextsNameTheirCauses), text);
            Assert.Contains("ValueTests.cs: line ", text);

            var io = new IOException("disk");
            var created = DirectoryCreateException.Create("/no/such", io);
            // Only a fixed text is expected here, so the path does not appear in the message; the
            // IOException is kept as the inner exception.
            Assert.Equal("Ошибка при сохранении файла ", created.Message);
            Assert.Same(io, created.InnerException);
            Assert.Equal("Профиль не найден", new ProfileNotFoundException("main").Message);
        }

        [Fact]
        public void CollectAndLogUsageWritesTheMemoryFigures()
        {
            var memory = new MemoryAppender();
            // Attaches the memory appender to log4net's process-wide configuration, so the usage
            // line can be read back.
            BasicConfigurator.Configure(memory);
            GCUtils.CollectAndLogUsage();
            Assert.Contains(memory.GetEvents(), e => e.RenderedMessage.StartsWith("MEMORY: Managed: "));
        }

        [Fact]
        public void ImageProcessingResultsFollowTheirRules()
        {
            // Fine and FrameNotFit results are saved; FaceNotFound and Skip are not.
            Assert.True(new ImageProcessorResult(ImageProcessingOutcome.Fine).ShouldSave());
            Assert.True(new ImageProcessorResult(ImageProcessingOutcome.FrameNotFit).ShouldSave());
            Assert.False(ImageProcessorResult.FaceNotFound.ShouldSave());
            Assert.False(ImageProcessorResult.Skip.ShouldSave());

            var face = new FaceDetectionResult { State = FaceDetectionState.FaceFound, Crop = new Rectangle(1, 2, 3, 4), NotFit = true };
            var clone = face.Clone();
            // Changing the original after Clone leaves the clone's state, crop and flag unchanged.
            face.State = FaceDetectionState.NotSupported;
            Assert.True(clone.IsFaceDetected);
            Assert.Equal(new Rectangle(1, 2, 3, 4), clone.Crop);
            Assert.True(clone.NotFit);
            Assert.False(FaceDetectionResult.NotSupported.IsFaceDetected);

            // PropertyItem has no public constructor, so an uninitialized instance is made to
            // carry a tag id.
            var thumbnail = (System.Drawing.Imaging.PropertyItem)FormatterServices.GetUninitializedObject(typeof(System.Drawing.Imaging.PropertyItem));
            thumbnail.Id = 20513;
            Assert.True(ThumbnailTagsFilter.IsThumbnailTag(thumbnail));
            Assert.False(ThumbnailTagsFilter.IsThumbnailTagId(271));
            // Tag 20513 counts as a thumbnail tag and 271 does not; 271 maps into the XMP query
            // path shown.
            Assert.Equal("/app1/ifd/exif:{ushort=271}", 271.ExifTagToXmpQuery());
        }
    }
}
