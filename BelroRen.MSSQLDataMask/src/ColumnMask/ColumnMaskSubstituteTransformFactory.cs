using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace BelroRen.MSSQLDataMask.ColumnMask
{
	#region Substitute Category

	/// <summary>
	/// Overwrites each row with its position in the column's own sort order, optionally prefixed
	/// with the mask parameter text.
	/// </summary>
	public class ColumnMaskSubstituteRowNbr : ColumnMask
	{
		public override string	ColumnName		{ get; set; }
		public override string	DataType		{ get; set; }
		public override int		ColumnLength	{ get; set; }
		public override string	MaskParameter	{ get; set; }


		/// <summary>
		/// ColumnMaskFactory creates this class for both "Substitute: RowNum" and "Substitute:
		/// String RowNum...", but this property reports "Substitute: RowNum" for either.
		/// </summary>
		public override string MaskType
		{
			get { return "Substitute: RowNum"; }
		}

		/// <summary>
		/// Builds the UPDATE in pieces, choosing the SET expression from the parameter, then
		/// prepends the descriptive header; the result is returned as text only.
		/// </summary>
		public override string ScriptMaskCommand()
		{
			// Quotes are doubled here, before the try block, so the same escaped text is used in
			// the SQL literal and echoed in the header.
			string maskParameter = ColumnMaskUtilities.ProcessSingleQuotesInTSQL(this.MaskParameter);

			try
			{
				string script = "UPDATE t \r\n" +
							 "SET t.[" + this.ColumnName + "] = ";

				// A null or empty parameter assigns the bare row number, so the column has to
				// accept a number; any other value builds a prefixed string instead.
				if ((maskParameter ?? "") == "")
				{
					script += "t.RowNumber \r\n";
				}
				else
				{
					// The row number is cast to VARCHAR(8) and appended to the prefix, and LEFT
					// trims the result to the column width. With parameter "Cust", ColumnLength 6
					// and row 123, "Cust123" becomes "Cust12", so long prefixes can push the
					// number out entirely.
					script += "LEFT('" + maskParameter + "'" +
							  "  + CAST(t.RowNumber AS VARCHAR(8)), " +
							  this.ColumnLength + ") \r\n";
				}
				// The update goes through a derived table that numbers rows with ROW_NUMBER
				// ordered by the masked column itself; rows with equal values get their numbers in
				// no fixed order.
				script += "FROM \r\n" +
						  "(SELECT ROW_NUMBER() OVER (ORDER BY [" + this.ColumnName + "]) AS RowNumber, * \r\n" +
						  " FROM " + this.TableName + ") AS t \r\n";

				// The header is a T-SQL block comment, so the whole returned string can be
				// executed as one batch.
				string commandText =
				"/*---------------------------------------------------------------------\r\n" +
				"Table:      " + this.TableName + "\r\n" +
				"Column:     [" + this.ColumnName + "]\r\n" +
				"Mask:\r\n" +
				"* Type:     '" + this.MaskType + "'\r\n" +
				"* Params:   '" + maskParameter + "'\r\n" +
				"* Category: 'Substitute' - overwrite all rows with a \"random\" value\r\n" +
				"* Descrip:  This mask overwrites each row with the row number. \r\n" +
							"            The rows are sorted on this column to derive row number.\r\n" +
							"            If the column data type is text-based, you can prefix the\r\n" +
							"            the row number with a string passed in as a parameter.\r\n" +
				"---------------------------------------------------------------------*/\r\n" +
				script;

				return commandText;
			}
			catch (Exception e)
			{
				// Context is attached to Exception.Data and "throw;" rethrows the same exception
				// with its original stack trace.
				e.Data["Location"] = "[ColumnMask.cs:ColumnMaskSubstituteRowNumber].[ScriptMaskCommand]";
				e.Data["TableName"] = this.TableName;
				e.Data["ColumnName"] = this.ColumnName;
				e.Data["ColumnLength"] = this.ColumnLength;
				e.Data["DataType"] = this.DataType;
				e.Data["MaskParameter"] = this.MaskParameter;
				e.Data["maskParameter"] = maskParameter;

				throw;
			}
		}
	} // public class ColumnMaskSubstituteRowNbr : ColumnMask

	/// <summary>
	/// Replaces every row with values from a newline-separated list, spreading the list so each
	/// item is used about equally often in random order.
	/// </summary>
	public class ColumnMaskSubstituteFromList : ColumnMask
	{
		public override string	ColumnName		{ get; set; }
		public override string	DataType		{ get; set; }
		public override int		ColumnLength	{ get; set; }
		public override string	MaskParameter	{ get; set; }


		public override string MaskType
		{
			get { return "Substitute: From List..."; }
		}

		/// <summary>
		/// Builds, in order: a temp table filled with the list items, a count-based loop that
		/// copies shuffled items into a second numbered table, an UPDATE that matches target rows
		/// to those numbers, and cleanup; the header is prepended last.
		/// </summary>
		public override string ScriptMaskCommand()
		{
			// Quotes are doubled per item after the cut below, so a cut never splits a doubled
			// quote.
			string maskParameter = MaskParameter;

			string guidSuffix;
			string tempTableName, shuffleTableName;
			string script;
			string commandText;

			try
			{
				// A new GUID in both temp table names keeps names distinct when several generated
				// scripts run in one session.
				System.Guid	g	= System.Guid.NewGuid();
				guidSuffix = g.ToString();

				tempTableName		= "[#SubstituteRecs" + guidSuffix + "]";
				shuffleTableName	= "[#ShuffleRecs" + guidSuffix + "]";


				// The list table uses the target column's data type and always declares it with
				// "(ColumnLength)".
				script = "CREATE TABLE " + tempTableName + " ([" + this.ColumnName + "] " +
					this.DataType + "(" + this.ColumnLength + "));\r\n\r\n";

				// Trimming line breaks and spaces from both ends stops a trailing blank line from
				// becoming an empty list item; a null MaskParameter fails here and is rethrown
				// with context.
				maskParameter = maskParameter.Trim(new char[] { '\n', '\r', ' ' });


				// Removing every CR before splitting on LF lets both CRLF and LF input yield one
				// item per line; Split always returns at least one element, so the list table
				// never ends up empty.
				string paramList = maskParameter.Replace("\r", "");
				string[] parameterArray = paramList.Split('\n');

				string substDataValue;

				// Each line becomes one INSERT; blank lines in the middle still insert an empty
				// string.
				foreach (string parameterItem in parameterArray)
				{
					substDataValue = "";

					// Items shorter than the column are kept whole; longer or equal ones are cut
					// to ColumnLength characters. With ColumnLength 5, "Smith" stays "Smith" and
					// "Johnson" becomes "Johns".
					if ((parameterItem.Length == 0) || (parameterItem.Length < this.ColumnLength))
					{
						substDataValue = parameterItem;
					}
					else
					{
						substDataValue = parameterItem.Substring(0, this.ColumnLength);
					}

					// Quotes are doubled on the already-cut item, so the literal holds exactly the
					// cut text.
					script += "INSERT INTO " + tempTableName + " ([" + this.ColumnName +
						"]) VALUES('" + ColumnMaskUtilities.ProcessSingleQuotesInTSQL(substDataValue) + "');\r\n";
				}


				// @CopiesOfFullSet is integer division, so the loop adds only whole shuffled
				// copies of the list. The TOP insert then adds the remainder. With 200 rows and 10
				// items that is 20 copies and 0 extra; with 205 rows it is 20 copies plus 5 random
				// items.
				script += "DECLARE @SrcRecCount AS INTEGER;\r\n" +
						  "DECLARE @SubstRecCount AS INTEGER;\r\n" +
						  "DECLARE @CopiesOfFullSet AS INTEGER;\r\n" +
						  "SELECT @SrcRecCount = COUNT(*) FROM " + this.TableName + ";\r\n" +
						  "SELECT @SubstRecCount = COUNT(*) FROM " + tempTableName + ";\r\n" +
						  "SET @CopiesOfFullSet = @SrcRecCount / @SubstRecCount;\r\n\r\n" +
						  "CREATE TABLE " + shuffleTableName + " (Id int IDENTITY(1,1), [" + this.ColumnName + "] " + this.DataType + "(" + this.ColumnLength + "));\r\n\r\n" +
						  
						  "DECLARE @i AS INTEGER;\r\n" +
						  "SET @i = 0;\r\n\r\n" +

						  "WHILE @i < @CopiesOfFullSet \r\n" +
						  "  BEGIN \r\n" +
						  "    INSERT INTO " + shuffleTableName + " \r\n" +
						  "    SELECT [" + this.ColumnName + "] \r\n" +
						  "    FROM " + tempTableName + " \r\n" +
						  "    ORDER BY NEWID();\r\n\r\n" +
						  "    SET @i = @i + 1;\r\n" +
						  "  END \r\n\r\n" +

						  "INSERT INTO " + shuffleTableName + " \r\n" +
						  "SELECT TOP (@SrcRecCount - @SubstRecCount * @CopiesOfFullSet) [" + this.ColumnName + "] \r\n" +
						  "FROM " + tempTableName + " \r\n" +
						  "ORDER BY NEWID();\r\n" +

						  "UPDATE src \r\n" +
						  "SET src.[" + this.ColumnName + "] = shuffled.[" + this.ColumnName + "] \r\n" +
						  "FROM (SELECT ROW_NUMBER() OVER(ORDER BY [" + this.ColumnName + "] DESC) AS 'RowNumber' \r\n" +
						  "      , * \r\n" +
						  "      FROM " + this.TableName + ") AS src \r\n" +
						  "  INNER JOIN " + shuffleTableName + " AS shuffled \r\n" +
						  "    ON shuffled.Id = src.RowNumber \r\n\r\n" +
						  "-- Cleanup\r\n" +
						  "DROP TABLE " + shuffleTableName + ";\r\n" +
						  "DROP TABLE " + tempTableName + ";\r\n";


				// The header shows the trimmed parameter with quotes doubled, matching the text
				// used for the items.
				commandText =
					"/*---------------------------------------------------------------------\r\n" +
					"Table:      " + this.TableName + "\r\n" +
					"Column:     [" + this.ColumnName + "]\r\n" +
					"Mask:\r\n" +
					"* Type:     '" + this.MaskType + "'\r\n" +
					"* Params:   '" + ColumnMaskUtilities.ProcessSingleQuotesInTSQL(maskParameter) + "'\r\n" +
					"* Category: 'Substitute' - overwrite all rows with a \"random\" value\r\n" +
					"* Descrip:  This mask overwrites each row with a value randomly \r\n" +
							    "            selected from the list of values you provide.  This script\r\n" +
							    "            repeatedly applies your list in a random order across sll\r\n" +
							    "            records in the target table.  If you have 10 items in your\r\n" +
							    "            input substitution list, and 200 records in your target \r\n" +
							    "            table to be masked, then your list of 10 is applied in \r\n" +
							    "            a random order 20 times.\r\n" +
					"---------------------------------------------------------------------*/\r\n" +
					script;
			}
			catch (Exception e)
			{
				// Context is attached to Exception.Data and the exception is rethrown unchanged.
				e.Data["Location"] = "[ColumnMask.cs:ColumnMaskSubstituteFromList].[ScriptMaskCommand]";
				e.Data["TableName"] = this.TableName;
				e.Data["ColumnName"] = this.ColumnName;
				e.Data["ColumnLength"] = this.ColumnLength;
				e.Data["DataType"] = this.DataType;
				e.Data["MaskParameter"] = this.MaskParameter;
				e.Data["maskParameter"] = maskParameter;

				throw;
			}
			// commandText is only reached when the try block finishes, because the catch block
			// always rethrows.
			return commandText;
		}
	} // public class ColumnMaskSubstituteFromList : ColumnMask

	#endregion // Substitute: Category

	#region Transform Category

	/// <summary>
	/// Overwrites text values with hex characters derived from encrypting each value with the mask
	/// parameter as passphrase, keeping each value's length.
	/// </summary>
	public class ColumnMaskTransformScramble : ColumnMask
	{
		public override string	ColumnName		{ get; set; }
		public override string	DataType		{ get; set; }
		public override int		ColumnLength	{ get; set; }
		public override string	MaskParameter	{ get; set; }


		public override string MaskType
		{
			get { return "Transform: Scramble"; }
		}

		/// <summary>
		/// Returns the header and a single UPDATE; all the work happens in the generated SQL per
		/// row.
		/// </summary>
		public override string ScriptMaskCommand()
		{
			// The passphrase is placed inside a T-SQL string literal, so its quotes are doubled
			// first.
			string maskParameter = ColumnMaskUtilities.ProcessSingleQuotesInTSQL(this.MaskParameter);

			try
			{
				// EncryptByPassPhrase encrypts the column value, fn_varbintohexstr turns the bytes
				// into a hex string, and SUBSTRING takes characters from position 11 for LEN of
				// the original value. A 7-character value therefore receives 7 hex characters. The
				// existing header text explains the start position.
				string commandText =
					"/*---------------------------------------------------------------------\r\n" +
					"Table:      " + this.TableName + "\r\n" +
					"Column:     [" + this.ColumnName + "]\r\n" +
					"Mask:\r\n" +
					"* Type:     '" + this.MaskType + "'\r\n" +
					"* Params:   '" + maskParameter + "'\r\n" +
					"* Category: 'Transform' - Overwrite all rows with an \"obsfucated\" \r\n" +
					"            original value\r\n" +
					"* Descrip:  This mask transforms each row by scrambling it. \r\n" +
					"            The values are actually encrypted, but then downgraded \r\n" +
					"            to scrambling to preserve the original string length \r\n" +
					"            and fit within its bounds.\r\n" +
					"            1. Strip off the first 11 characters of 0x000000000, \r\n" +
					"               then return all the hex characters from the encryption\r\n" +
					"               routine\r\n" +
					"            2. Retain original value's size with LEFT($); even though\r\n" +
					"               uniqueness no longer guaranteed\r\n" +
					"---------------------------------------------------------------------*/\r\n" +
					"UPDATE " + this.TableName + " \r\n" +
					"SET [" + this.ColumnName + "] \r\n" +
					"  = SUBSTRING(\r\n" +
					"      SYS.fn_varbintohexstr(EncryptByPassPhrase('" + maskParameter +
									"', [" + this.ColumnName + "]))\r\n" +
					"    , 11\r\n" +
					"    , LEN([" + this.ColumnName + "]));";

				return commandText;
			}
			catch (Exception e)
			{
				e.Data["Location"] = "[ColumnMask.cs:ColumnMaskTransformScramble].[ScriptMaskCommand]";
				e.Data["TableName"] = this.TableName;
				e.Data["ColumnName"] = this.ColumnName;
				e.Data["ColumnLength"] = this.ColumnLength;
				e.Data["DataType"] = this.DataType;
				e.Data["MaskParameter"] = this.MaskParameter;
				e.Data["maskParameter"] = maskParameter;

				throw;
			}
		}
	} // public class ColumnMaskTransformScramble : ColumnMask

	/// <summary>
	/// Overwrites each value with characters from its MD5 digest, cut to the column width when the
	/// column is narrower than the digest.
	/// </summary>
	public class ColumnMaskTransformHash : ColumnMask
	{
		public override string	ColumnName		{ get; set; }
		public override string	DataType		{ get; set; }
		public override int		ColumnLength	{ get; set; }
		public override string	MaskParameter	{ get; set; }


		public override string MaskType
		{
			get { return "Transform: Hash (MD5)"; }
		}

		public override string ScriptMaskCommand()
		{
			try
			{
				string script;
				// HashBytes('MD5', ...) returns 16 bytes, and casting them to VARCHAR gives one
				// character per byte, so 16 is the width that holds the whole digest.
				if (ColumnLength >= 16)
				{
					// With ColumnLength 16 or more the full 16-character cast value is stored.
					script = "UPDATE " + this.TableName + " \r\n" +
						 "SET [" + this.ColumnName + "] \r\n" +
						 "  = CAST(HashBytes('MD5', [" + this.ColumnName + "]) AS VARCHAR(40));";
				}
				else
				{
					// With a narrower column, LEFT keeps the first ColumnLength characters; for
					// ColumnLength 10, 10 of the 16 characters remain.
					script = "UPDATE " + this.TableName + " \r\n" +
						 "SET [" + this.ColumnName + "] \r\n" +
						 "  = LEFT(\r\n" +
						 "         CAST(HashBytes('MD5', [" + this.ColumnName + "]) AS VARCHAR(40))\r\n" +
						 "        , " + this.ColumnLength + ");";
				}
				
				// This header has no Params line; MaskParameter is not read by this mask apart
				// from being logged on failure.
				string commandText =
					"/*---------------------------------------------------------------------\r\n" +
					"Table:      " + this.TableName + "\r\n" +
					"Column:     [" + this.ColumnName + "]\r\n" +
					"Mask:\r\n" +
					"* Type:     '" + this.MaskType + "'\r\n" +
					"* Category: 'Transform' - Overwrite all rows with an \"obsfucated\" \r\n" +
					"            original value\r\n" +
					"* Descrip:  This mask transforms each row by hashing it. \r\n" +
					"            It generates an 'almost' unique 16-byte hash if the \r\n" +
					"            column is wide enough; if not, then take N left-most \r\n" +
					"            characters from the hash.  It uses the MD5 hash algorythm.\r\n" +
					"---------------------------------------------------------------------*/\r\n" +
					script;

				return commandText;
			}
			catch (Exception e)
			{
				e.Data["Location"] = "[ColumnMask.cs:ColumnMaskTransformHash].[ScriptMaskCommand]";
				e.Data["TableName"] = this.TableName;
				e.Data["ColumnName"] = this.ColumnName;
				e.Data["ColumnLength"] = this.ColumnLength;
				e.Data["DataType"] = this.DataType;
				e.Data["MaskParameter"] = this.MaskParameter;

				throw;
			}
		}
	} // public class ColumnMaskTransformHash : ColumnMask

	/// <summary>
	/// Wraps each existing value in a prefix and suffix taken from a "prefix|suffix" parameter, cut
	/// to the column width.
	/// </summary>
	public class ColumnMaskTransformPrefixSuffix : ColumnMask
	{
		public override string	ColumnName		{ get; set; }
		public override string	DataType		{ get; set; }
		public override int		ColumnLength	{ get; set; }
		public override string	MaskParameter	{ get; set; }


		public override string MaskType
		{
			get { return "Transform: Prefix/Suffix..."; }
		}

		public override string ScriptMaskCommand()
		{
			string maskParameter = ColumnMaskUtilities.ProcessSingleQuotesInTSQL(this.MaskParameter);

			try
			{
				// The split is at the first '|', after quotes were doubled. Without a '|', IndexOf
				// returns -1 and Substring throws; the catch block adds context and rethrows. With
				// several '|', everything after the first one is the suffix.
				string prefixText = maskParameter.Substring(0, maskParameter.IndexOf('|'));
				string suffixText = maskParameter.Substring(maskParameter.IndexOf('|') + 1);
				// LEFT caps the result at ColumnLength. For "X-|-Y", value "abc" and ColumnLength
				// 5, "X-abc-Y" becomes "X-abc", so the suffix can be dropped on wide values.
				string script =
					"UPDATE " + this.TableName + " \r\n" +
					"SET [" + this.ColumnName + "] = " +
					"LEFT('" + prefixText + "' + [" + this.ColumnName + "] + '" + suffixText + "', " + this.ColumnLength + ") \r\n";

				string commandText =
					"/*---------------------------------------------------------------------\r\n" +
					"Table:      " + this.TableName + "\r\n" +
					"Column:     [" + this.ColumnName + "]\r\n" +
					"Mask:\r\n" +
					"* Type:     '" + this.MaskType + "'\r\n" +
					"* Params:   '" + maskParameter + "'\r\n" +
					"* Category: 'Transform' - Overwrite all rows with an \"obsfucated\" \r\n" +
					"            original value\r\n" +
					"* Descrip:  This mask transforms each row by adding a prefix and a\r\n" +
							   "            suffix (you specify in parameters) to the existing text \r\n" +
							   "            value in each column.\r\n" +
					"---------------------------------------------------------------------*/\r\n" +
					script;

				return commandText;
			}
			catch (Exception e)
			{
				e.Data["Location"] = "[ColumnMask.cs:ColumnMaskTransformPrefixSuffix].[ScriptMaskCommand]";
				e.Data["TableName"] = this.TableName;
				e.Data["ColumnName"] = this.ColumnName;
				e.Data["ColumnLength"] = this.ColumnLength;
				e.Data["DataType"] = this.DataType;
				e.Data["MaskParameter"] = this.MaskParameter;
				e.Data["maskParameter"] = maskParameter;

				throw;
			}
		}
	} // public class ColumnMaskTransformPrefixSuffix : ColumnMask

	/// <summary>
	/// Replaces every occurrence of one string with another in each value, using a "find|replace"
	/// parameter.
	/// </summary>
	public class ColumnMaskTransformFindReplace : ColumnMask
	{
		public override string	ColumnName		{ get; set; }
		public override string	DataType		{ get; set; }
		public override int		ColumnLength	{ get; set; }
		public override string	MaskParameter	{ get; set; }


		public override string MaskType
		{
			get { return "Transform: Find/Replace..."; }
		}

		public override string ScriptMaskCommand()
		{
			string maskParameter = ColumnMaskUtilities.ProcessSingleQuotesInTSQL(this.MaskParameter);

			try
			{
				// Only elements 0 and 1 are used; parts after a second '|' are ignored. A
				// parameter without '|' gives one element, and reading element 1 throws, which the
				// catch block rethrows with context.
				string[] findReplaceText = maskParameter.Split('|');
				// T-SQL REPLACE changes all occurrences in the value; the result is not cut to
				// ColumnLength here.
				string script =
					"UPDATE " + this.TableName + " \r\n" +
					"SET [" + this.ColumnName + "] = " +
					"REPLACE([" + this.ColumnName + "], '" + findReplaceText[0] + "', '" +
					findReplaceText[1] + "') \r\n";

				string commandText =
					"/*---------------------------------------------------------------------\r\n" +
					"Table:      " + this.TableName + "\r\n" +
					"Column:     [" + this.ColumnName + "]\r\n" +
					"Mask:\r\n" +
					"* Type:     '" + this.MaskType + "'\r\n" +
					"* Params:   '" + maskParameter + "'\r\n" +
					"* Category: 'Transform' - Overwrite all rows with an \"obsfucated\" \r\n" +
					"            original value\r\n" +
					"* Descrip:  This mask transforms each row by finding a string you\r\n" +
							   "            specify and replacing it with a different string you\r\n" +
							   "            specify.\r\n" +
					"---------------------------------------------------------------------*/\r\n" +
					script;

				return commandText;
			}
			catch (Exception e)
			{
				e.Data["Location"] = "[ColumnMask.cs:ColumnMaskTransformFindReplace].[ScriptMaskCommand]";
				e.Data["TableName"] = this.TableName;
				e.Data["ColumnName"] = this.ColumnName;
				e.Data["ColumnLength"] = this.ColumnLength;
				e.Data["DataType"] = this.DataType;
				e.Data["MaskParameter"] = this.MaskParameter;
				e.Data["maskParameter"] = maskParameter;

				throw;
			}
		}
	} // public class ColumnMaskTransformFindReplace : ColumnMask

	/// <summary>
	/// Hides the first N characters of each value behind asterisks, with N taken from the
	/// parameter.
	/// </summary>
	public class ColumnMaskTransformAsteriskMask : ColumnMask
	{
		public override string	ColumnName		{ get; set; }
		public override string	DataType		{ get; set; }
		public override int		ColumnLength	{ get; set; }
		public override string	MaskParameter	{ get; set; }


		public override string MaskType
		{
			get { return "Transform: Asterisk Mask..."; }
		}

		public override string ScriptMaskCommand()
		{
			string maskParameter = ColumnMaskUtilities.ProcessSingleQuotesInTSQL(this.MaskParameter);

			try
			{
				int leftStarPosition;
				// A parameter that is not an integer, is zero or negative, or exceeds ColumnLength
				// falls back to ColumnLength, so the whole column width is starred. With
				// ColumnLength 10, "abc" gives N = 10.
				bool success = int.TryParse(maskParameter, out leftStarPosition);
				if (!success || (leftStarPosition <= 0) || (leftStarPosition > ColumnLength))
				{
					leftStarPosition = ColumnLength;
				}

				// STUFF removes N characters from position 1 and inserts N asterisks, so the
				// length is kept: with N = 4, "123456789" becomes "****56789".
				string script =
					"UPDATE " + this.TableName + " \r\n" +
					"SET [" + this.ColumnName + "] \r\n" +
					"  = STUFF([" + this.ColumnName + "]\r\n" +
				    "    , 1\r\n" +
					"    , " + leftStarPosition + "\r\n" +
					"    , REPLICATE('*', " + leftStarPosition + ")) \r\n";


				string commandText =
					"/*---------------------------------------------------------------------\r\n" +
					"Table:      " + this.TableName + "\r\n" +
					"Column:     [" + this.ColumnName + "]\r\n" +
					"Mask:\r\n" +
					"* Type:     '" + this.MaskType + "'\r\n" +
					"* Params:   '" + maskParameter + "'\r\n" +
					"* Category: 'Transform' - Overwrite all rows with an \"obsfucated\" \r\n" +
					"            original value\r\n" +
					"* Descrip:  This mask transforms each row by obscuring the leftmost\r\n" +
					"            N characters with asterisks; where you specify the length\r\n" +
					"            of N.\r\n" +
					"---------------------------------------------------------------------*/\r\n" +
					script;

				return commandText;
			}
			catch (Exception e)
			{
				e.Data["Location"] = "[ColumnMask.cs:ColumnMaskTransformAsteriskMask].[ScriptMaskCommand]";
				e.Data["TableName"] = this.TableName;
				e.Data["ColumnName"] = this.ColumnName;
				e.Data["ColumnLength"] = this.ColumnLength;
				e.Data["DataType"] = this.DataType;
				e.Data["MaskParameter"] = this.MaskParameter;
				e.Data["maskParameter"] = maskParameter;

				throw;
			}
		}
	} // public class ColumnMaskTransformAsteriskMask : ColumnMask

	/// <summary>
	/// Moves the existing values of the column between rows at random, so the set of values stays
	/// the same but their row positions change.
	/// </summary>
	public class ColumnMaskTransformShuffleRecords : ColumnMask
	{
		public override string	ColumnName		{ get; set; }
		public override string	DataType		{ get; set; }
		public override int		ColumnLength	{ get; set; }
		public override string	MaskParameter	{ get; set; }


		public override string MaskType
		{
			get { return "Transform: Shuffle Records"; }
		}

		public override string ScriptMaskCommand()
		{
			string commandText;

			try
			{
				// The GUID suffix keeps the temp table name distinct across scripts run in the
				// same session.
				System.Guid	g	= System.Guid.NewGuid();
				string guidSuffix = g.ToString();

				string tempTableName = "[#ShuffleRecs" + guidSuffix + "]";

				// The column values are copied in a random order into a table with an IDENTITY Id.
				// Each source row is then matched by ROW_NUMBER to the Id of the same number, so
				// the values are moved around the table; a row can end up with its own value.
				// A type that takes no length, such as int or money, comes with ColumnLength -1 and
				// is declared without one. decimal and numeric keep the length form, because their
				// precision and scale are not known here.
				string script =
					"CREATE TABLE " + tempTableName + " (Id int IDENTITY(1,1), [" +
					this.ColumnName + "] " + this.DataType + (this.ColumnLength == -1 && this.DataType != "decimal" && this.DataType != "numeric" ? "" : "(" + this.ColumnLength + ")") + "); \r\n\r\n" +

					"INSERT " + tempTableName + " SELECT [" + this.ColumnName + "] \r\n" +
					"FROM " + this.TableName + " \r\n" +
					"ORDER BY NEWID();\r\n\r\n" +

					"UPDATE src \r\n" +
					"SET src.[" + this.ColumnName + "] = shuffled.[" + this.ColumnName + "] \r\n" +
					"FROM (SELECT ROW_NUMBER() OVER(ORDER BY [" + this.ColumnName + "] DESC) AS 'RowNumber' \r\n" +
					"      , * \r\n" +
					"      FROM " + this.TableName + ") AS src \r\n" +
					"  INNER JOIN " + tempTableName + " AS shuffled \r\n" +
					"    ON shuffled.Id = src.RowNumber;\r\n\r\n" +
					"-- Cleanup\r\n" +
					"DROP TABLE " + tempTableName + ";\r\n";


				// No Params line is written because this mask takes no parameter.
				commandText =
					"/*---------------------------------------------------------------------\r\n" +
					"Table:      " + this.TableName + "\r\n" +
					"Column:     [" + this.ColumnName + "]\r\n" +
					"Mask:\r\n" +
					"* Type:     '" + this.MaskType + "'\r\n" +
					"* Category: 'Transform' - Overwrite all rows with an \"obsfucated\" \r\n" +
					"            original value\r\n" +
					"* Descrip:  This mask transforms each row by shuffling it with another\r\n" +
							   "            randomly selected row in the column.  All rows are shuffled\r\n" +
							   "            once.\r\n" +
					"---------------------------------------------------------------------*/\r\n" +
					script;
			}
			catch (Exception e)
			{
				// Context is attached to Exception.Data and the exception is rethrown unchanged.
				e.Data["Location"] = "[ColumnMask.cs:ColumnMaskShuffleRecords].[ScriptMaskCommand]";
				e.Data["TableName"] = this.TableName;
				e.Data["ColumnName"] = this.ColumnName;
				e.Data["ColumnLength"] = this.ColumnLength;
				e.Data["DataType"] = this.DataType;
				e.Data["MaskParameter"] = this.MaskParameter;

				throw;
			}
			return commandText;
		}
	} // public class ColumnMaskTransformShuffleRecords : ColumnMask

	/// <summary>
	/// Multiplies each numeric value by a random factor within plus or minus the parameter, given
	/// as a fraction.
	/// </summary>
	public class ColumnMaskTransformNumericVariance : ColumnMask
	{
		public override string	ColumnName		{ get; set; }
		public override string	DataType		{ get; set; }
		public override int		ColumnLength	{ get; set; }
		public override string	MaskParameter	{ get; set; }


		public override string MaskType
		{
			get { return "Transform: Numeric Variance..."; }
		}

		public override string ScriptMaskCommand()
		{
			string maskParameter = ColumnMaskUtilities.ProcessSingleQuotesInTSQL(this.MaskParameter);

			try
			{
				// Parsing and reprinting with the invariant culture yields a plain literal with
				// '.' as decimal separator whatever the machine's locale; text that is not a
				// number throws FormatException, which is rethrown with context.
				string variance = decimal.Parse(maskParameter, NumberStyles.Float, CultureInfo.InvariantCulture)
					.ToString(CultureInfo.InvariantCulture);

				// ABS(CHECKSUM(NEWID())) divided by 2147483648 gives a per-row fraction r in [0,
				// 1), and the factor is 1 + r*v*2 - v, ranging from 1 - v to just under 1 + v.
				// With v = 0.1 and r = 0.25 the factor is 0.95.
				string script =
					"UPDATE " + this.TableName + " \r\n" +
					"SET [" + this.ColumnName + "]  = [" + this.ColumnName + "] * " +
					"(1+(CAST(ABS(CHECKSUM(NEWID())) AS FLOAT) / 2147483648) * " +
					 variance + " * 2 - " + variance + ");\r\n";


				string commandText =
					"/*---------------------------------------------------------------------\r\n" +
					"Table:      " + this.TableName + "\r\n" +
					"Column:     [" + this.ColumnName + "]\r\n" +
					"Mask:\r\n" +
					"* Type:     '" + this.MaskType + "'\r\n" +
					"* Params:   '" + maskParameter + "'\r\n" +
					"* Category: 'Transform' - Overwrite all rows with an \"obsfucated\" \r\n" +
					"            original value\r\n" +
					"* Descrip:  This mask transforms each row by randomly adjusting the\r\n" +
							   "            numeric value up or down by the percent specified in the\r\n" +
							   "            parameter.\r\n" +
					"---------------------------------------------------------------------*/\r\n" +
					script;

				return commandText;
			}
			catch (Exception e)
			{
				e.Data["Location"] = "[ColumnMask.cs:ColumnMaskTransformNumericVariance].[ScriptMaskCommand]";
				e.Data["TableName"] = this.TableName;
				e.Data["ColumnName"] = this.ColumnName;
				e.Data["ColumnLength"] = this.ColumnLength;
				e.Data["DataType"] = this.DataType;
				e.Data["MaskParameter"] = this.MaskParameter;
				e.Data["maskParameter"] = maskParameter;

				throw;
			}
		}
	} // public class ColumnMaskTransformNumericVariance : ColumnMask

	/// <summary>
	/// Shifts each date by a random whole number of days within plus or minus the parameter.
	/// </summary>
	public class ColumnMaskTransformDateVariance : ColumnMask
	{
		public override string	ColumnName		{ get; set; }
		public override string	DataType		{ get; set; }
		public override int		ColumnLength	{ get; set; }
		public override string	MaskParameter	{ get; set; }


		public override string MaskType
		{
			get { return "Transform: Date Variance..."; }
		}

		public override string ScriptMaskCommand()
		{
			string maskParameter = ColumnMaskUtilities.ProcessSingleQuotesInTSQL(this.MaskParameter);

			try
			{
				// Invariant parsing and reprinting keeps the day count a valid T-SQL numeric
				// literal regardless of locale.
				string dayVariance = decimal.Parse(maskParameter, NumberStyles.Float, CultureInfo.InvariantCulture)
					.ToString(CultureInfo.InvariantCulture);

				// The offset is r*d*2 - d with r in [0, 1) per row, and DATEADD drops the fraction
				// of a float offset. With d = 30 and r = 0.9 the offset is 24 days.
				string script =
					"UPDATE " + this.TableName + " \r\n" +
					"SET [" + this.ColumnName + "]  = DATEADD(DAY, " +
					"((CAST(ABS(CHECKSUM(NEWID())) AS FLOAT) / 2147483648) * " +
					"" + dayVariance + " * 2 - " + dayVariance + "), [" + this.ColumnName + "]);\r\n";



				string commandText =
					"/*---------------------------------------------------------------------\r\n" +
					"Table:      " + this.TableName + "\r\n" +
					"Column:     [" + this.ColumnName + "]\r\n" +
					"Mask:\r\n" +
					"* Type:     '" + this.MaskType + "'\r\n" +
					"* Params:   '" + maskParameter + "'\r\n" +
					"* Category: 'Transform' - Overwrite all rows with an \"obsfucated\" \r\n" +
					"            original value\r\n" +
					"* Descrip:  This mask transforms each row by randomly adjusting the\r\n" +
							   "            date value up or down by the number of days specified in\r\n" +
							   "            parameter.\r\n" +
					"---------------------------------------------------------------------*/\r\n" +
					script;

				return commandText;
			}
			catch (Exception e)
			{
				e.Data["Location"] = "[ColumnMask.cs:ColumnMaskTransformDateVariance].[ScriptMaskCommand]";
				e.Data["TableName"] = this.TableName;
				e.Data["ColumnName"] = this.ColumnName;
				e.Data["ColumnLength"] = this.ColumnLength;
				e.Data["DataType"] = this.DataType;
				e.Data["MaskParameter"] = this.MaskParameter;
				e.Data["maskParameter"] = maskParameter;

				throw;
			}
		}
	} // public class ColumnMaskTransformDateVariance : ColumnMask

	/// <summary>
	/// Shifts each datetime by a random day offset and a separate random minute offset, from a
	/// "days|minutes" parameter.
	/// </summary>
	public class ColumnMaskTransformDateTimeVariance : ColumnMask
	{
		public override string	ColumnName		{ get; set; }
		public override string	DataType		{ get; set; }
		public override int		ColumnLength	{ get; set; }
		public override string	MaskParameter	{ get; set; }


		public override string MaskType
		{
			get { return "Transform: DateTime Variance..."; }
		}

		public override string ScriptMaskCommand()
		{
			string maskParameter = ColumnMaskUtilities.ProcessSingleQuotesInTSQL(this.MaskParameter);

			try
			{
				// Element 0 is the day range and element 1 the minute range; a parameter without
				// '|' throws when element 1 is read, and the catch block rethrows it with context.
				string[] tempArray = maskParameter.Split('|');

				string dayVariance = decimal.Parse(tempArray[0], NumberStyles.Float, CultureInfo.InvariantCulture)
					.ToString(CultureInfo.InvariantCulture);
				string minuteVariance = decimal.Parse(tempArray[1], NumberStyles.Float, CultureInfo.InvariantCulture)
					.ToString(CultureInfo.InvariantCulture);

				// The day part uses DATEADD as in the date mask. A float fraction of a day is then
				// added to the datetime result, where minutes / 1440.0 converts the minute range
				// into days. For 60 minutes the added value lies between -60 and just under +60
				// minutes, chosen with its own NEWID.
				string script =
					"UPDATE " + this.TableName + " \r\n" +
					"SET [" + this.ColumnName + "]  = DATEADD(DAY, " +
					"((CAST(ABS(CHECKSUM(NEWID())) AS FLOAT) / 2147483648) * " +
					dayVariance + " * 2 - " + dayVariance + "), [" + this.ColumnName + "]) \r\n" +
				    " + ((CAST(ABS(CHECKSUM(NEWID())) AS FLOAT) / 2147483648) * (" +
					minuteVariance + " / 1440.0) * 2 - (" + minuteVariance + " / 1440.0));\r\n";



				string commandText =
					"/*---------------------------------------------------------------------\r\n" +
					"Table:      " + this.TableName + "\r\n" +
					"Column:     [" + this.ColumnName + "]\r\n" +
					"Mask:\r\n" +
					"* Type:     '" + this.MaskType + "'\r\n" +
					"* Params:   '" + maskParameter + "'\r\n" +
					"* Category: 'Transform' - Overwrite all rows with an \"obsfucated\" \r\n" +
					"            original value\r\n" +
					"* Descrip:  This mask transforms each row by randomly adjusting the\r\n" +
							   "            date value up or down by the number of days specified in\r\n" +
							   "            parameter.  It also has a second parameter for the number\r\n" +
							   "            of minutes to randomly adjust the time up or down by.\r\n" +
					"---------------------------------------------------------------------*/\r\n" +
					script;

				return commandText;
			}
			catch (Exception e)
			{
				e.Data["Location"] = "[ColumnMask.cs:ColumnMaskTransformDateTimeVariance].[ScriptMaskCommand]";
				e.Data["TableName"] = this.TableName;
				e.Data["ColumnName"] = this.ColumnName;
				e.Data["ColumnLength"] = this.ColumnLength;
				e.Data["DataType"] = this.DataType;
				e.Data["MaskParameter"] = this.MaskParameter;
				e.Data["maskParameter"] = maskParameter;

				throw;
			}
		}
	} // public class ColumnMaskTransformDateTimeVariance : ColumnMask

	/// <summary>
	/// Keeps only the leftmost characters of each value, with the count taken from the parameter.
	/// </summary>
	public class ColumnMaskTransformTruncate : ColumnMask
	{
		public override string	ColumnName		{ get; set; }
		public override string	DataType		{ get; set; }
		public override int		ColumnLength	{ get; set; }
		public override string	MaskParameter	{ get; set; }


		public override string MaskType
		{
			get { return "Transform: Truncate..."; }
		}

		public override string ScriptMaskCommand()
		{
			string maskParameter = ColumnMaskUtilities.ProcessSingleQuotesInTSQL(this.MaskParameter);

			try
			{
				int leftPosition;
				// An unparseable, non-positive or too large count falls back to 10% of the column
				// width.
				bool success = int.TryParse(maskParameter, out leftPosition);
				if (!success || (leftPosition <= 0) || (leftPosition > ColumnLength))
				{
					// The cast drops the fraction, so ColumnLength 50 gives 5 and ColumnLength 8
					// gives 0, which is then raised to 1 so at least one character remains.
					leftPosition = (int)(ColumnLength * 0.1);
					if (leftPosition == 0)
					{
						leftPosition = 1;
					}
				}

				// LEFT cuts each value to leftPosition characters; shorter values are left as they
				// are.
				string script =
					"UPDATE " + this.TableName + " \r\n" +
					"SET [" + this.ColumnName + "] \r\n" +
					"  = LEFT([" + this.ColumnName + "]\r\n" +
					"    , " + leftPosition + ");";


				string commandText =
					"/*---------------------------------------------------------------------\r\n" +
					"Table:      " + this.TableName + "\r\n" +
					"Column:     [" + this.ColumnName + "]\r\n" +
					"Mask:\r\n" +
					"* Type:     '" + this.MaskType + "'\r\n" +
					"* Params:   '" + maskParameter + "'\r\n" +
					"* Category: 'Transform' - Overwrite all rows with an \"obsfucated\" \r\n" +
					"            original value\r\n" +
					"* Descrip:  This mask transforms each row by truncating all characters\r\n" +
							   "            to the right of the character position you specify in the\r\n" +
							   "            parameter.\r\n" +
					"---------------------------------------------------------------------*/\r\n" +
					script;

				return commandText;
			}
			catch (Exception e)
			{
				e.Data["Location"] = "[ColumnMask.cs:ColumnMaskTransformTruncate].[ScriptMaskCommand]";
				e.Data["TableName"] = this.TableName;
				e.Data["ColumnName"] = this.ColumnName;
				e.Data["ColumnLength"] = this.ColumnLength;
				e.Data["DataType"] = this.DataType;
				e.Data["MaskParameter"] = this.MaskParameter;
				e.Data["maskParameter"] = maskParameter;

				throw;
			}
		}
	} // public class ColumnMaskTransformTruncate : ColumnMask

	#endregion // Transform Category

	/// <summary>
	/// Maps a mask-type display string to a new, unconfigured ColumnMask instance.
	/// </summary>
	public class ColumnMaskFactory
	{
		/// <summary>
		/// Returns a new instance on each call; the caller must set the column properties before
		/// asking for a script.
		/// </summary>
		public static ColumnMask createColumnMask(string columnMaskType)
		{
			ColumnMask cm;

			try
			{
				// Matching is exact and case-sensitive against the display strings, and these
				// mostly equal each class's MaskType, so a MaskType value can be passed back in to
				// recreate the mask.
				switch (columnMaskType)
				{
					#region Scrub Category
					case "Scrub: Null":
						cm = new ColumnMaskScrubNull();
						break;
					case "Scrub: Empty String":
						cm = new ColumnMaskScrubEmptyString();
						break;
					case "Scrub: 0":
						cm = new ColumnMaskScrubZero();
						break;
					case "Scrub: Fixed String...":
						cm = new ColumnMaskScrubFixedString();
						break;
					case "Scrub: Fixed Number...":
						cm = new ColumnMaskScrubFixedNumber();
						break;
					case "Scrub: Fixed Date...":
						cm = new ColumnMaskScrubFixedDate();
						break;
					#endregion // Scrub Category

					#region Substitute Category
					case "Substitute: Lorem Gibberish":
						cm = new ColumnMaskSubstituteLoremGibberish();
						break;
					case "Substitute: GUID":
						cm = new ColumnMaskSubstituteGUID();
						break;
					case "Substitute: Random Number...":
						cm = new ColumnMaskSubstituteRandomNumber();
						break;
					case "Substitute: RowNum":
						cm = new ColumnMaskSubstituteRowNbr();
						break;
					// This string creates the same class as "Substitute: RowNum"; which mode it
					// works in depends only on whether MaskParameter is empty.
					case "Substitute: String RowNum...":
						cm = new ColumnMaskSubstituteRowNbr();
						break;
					case "Substitute: From List...":
						cm = new ColumnMaskSubstituteFromList();
						break;

					#endregion // Substitute Category

					#region Transform Category
					case "Transform: Asterisk Mask...":
						cm = new ColumnMaskTransformAsteriskMask();
						break;
					case "Transform: Prefix/Suffix...":
						cm = new ColumnMaskTransformPrefixSuffix();
						break;
					case "Transform: Scramble":
						cm = new ColumnMaskTransformScramble();
						break;
					case "Transform: Hash (MD5)":
						cm = new ColumnMaskTransformHash();
						break;
					case "Transform: Find/Replace...":
						cm = new ColumnMaskTransformFindReplace();
						break;
					case "Transform: Shuffle Records":
						cm = new ColumnMaskTransformShuffleRecords();
						break;
					case "Transform: Numeric Variance...":
						cm = new ColumnMaskTransformNumericVariance();
						break;
					case "Transform: Date Variance...":
						cm = new ColumnMaskTransformDateVariance();
						break;
					case "Transform: DateTime Variance...":
						cm = new ColumnMaskTransformDateTimeVariance();
						break;
					case "Transform: Truncate...":
						cm = new ColumnMaskTransformTruncate();
						break;

					#endregion // Transform Category

					// An unknown or null string throws ArgumentException, which the catch block
					// below also tags before rethrowing.
					default:
						throw new ArgumentException("The ColumnMask type " + columnMaskType + " is not recognized.");
				}
			}
			catch (Exception e)
			{
				// The requested type string is recorded so a failed lookup can be traced to its
				// input.
				e.Data["Location"] = "[ColumnMask.cs:ColumnMaskFactory].[createColumnMask]";
				e.Data["columnMaskType"] = columnMaskType;

				throw;
			}

			return cm;
		}

	}

	/// <summary>
	/// Shared helpers for building T-SQL text.
	/// </summary>
	public class ColumnMaskUtilities
	{

		/// <summary>
		/// Doubles every single quote so the text stays one value inside a T-SQL string literal:
		/// O'Brien becomes O''Brien. Parameter must not be null, because calling Replace on a null
		/// reference throws NullReferenceException.
		/// </summary>
		public static string ProcessSingleQuotesInTSQL(string Parameter)
		{
			return Parameter.Replace("'", "''");
		}
	}

}
