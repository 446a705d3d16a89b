/*
 * Tests that FileLogger appends entries to its file in call order, each under a header naming the
 * application. They also check that two loggers writing one file from parallel calls lose no
 * entries.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace Branevik.Util.Tests
{
	public class FileLoggerTests
	{
		[Fact]
		public void AllCallsAppendToTheFileInOrder()
		{
			var file = Path.GetTempFileName();
			try
			{
				Exception thrown;
				// The exception is thrown and caught so that it carries a stack trace through this
				// test method, which a later assertion looks for.
				try
				{
					throw new InvalidOperationException("boom");
				}
				catch (Exception e)
				{
					thrown = e;
				}

				var logger = new FileLogger("LoggerTest", file);
				logger.LogString("first");
				logger.LogString("ann", "10.0.0.1", "second");
				// With false, "Disabled" is written in place of the stack trace, while the
				// overload taking a user and IP writes the trace.
				logger.LogException(thrown, false);
				logger.LogException("bob", "10.0.0.2", thrown);

				var text = File.ReadAllText(file);
				var first = text.IndexOf("first");
				var second = text.IndexOf("Username:  ann");
				var disabled = text.IndexOf("Stack Trace:" + Environment.NewLine + "Disabled");
				var last = text.IndexOf("Username:  bob");

				Assert.True(first >= 0 && first < second && second < disabled && disabled < last);
				// Each of the four calls writes one header containing "UTC - LoggerTest", so the
				// split yields five pieces.
				Assert.Equal(4, text.Split("UTC - LoggerTest").Length - 1);
				Assert.Contains("IP:        10.0.0.1" + Environment.NewLine + "second", text);
				Assert.Contains("Type:      System.InvalidOperationException" + Environment.NewLine + "Message:   boom", text);
				Assert.Contains(nameof(AllCallsAppendToTheFileInOrder), text.Substring(last));
				Assert.DoesNotContain("Disabled", text.Substring(last));
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void TwoApplicationsTakeTurnsOnOneFile()
		{
			var file = Path.GetTempFileName();
			try
			{
				var first = new FileLogger("FirstApp", file);
				var second = new FileLogger("SecondApp", file);
				Parallel.For(0, 20000, i => (i % 2 == 0 ? first : second).LogString("entry"));

				Assert.Equal(20000, File.ReadAllText(file).Split("entry").Length - 1);
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
