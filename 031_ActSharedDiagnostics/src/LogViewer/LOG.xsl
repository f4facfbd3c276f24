<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" />
  <xsl:template match="/">
    <html>
      <head><title>Log</title></head>
      <body>
        <table border="1">
          <tr><th>Severity</th><th>Type</th><th>Time</th><th>Category</th><th>Error Type</th><th>Message</th><th>Stack Trace</th></tr>
          <xsl:for-each select="//*[local-name()='Message'][@Timestamp]">
            <tr>
              <td><xsl:value-of select="@Severity" /></td>
              <td><xsl:value-of select="@Type" /></td>
              <td><xsl:value-of select="@Timestamp" /></td>
              <td><xsl:value-of select="@Category" /></td>
              <td><xsl:value-of select="*[local-name()='ErrorType']" /></td>
              <td><xsl:value-of select="*[local-name()='Message']" /></td>
              <td><xsl:value-of select="*[local-name()='StackTrace']" /></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
