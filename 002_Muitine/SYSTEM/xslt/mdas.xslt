<?xml version="1.0" encoding="utf-8"?>
<!-- A customs message shown as it is: each element's name, attributes and value, nested. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" indent="yes"/>

  <xsl:template match="/">
    <html>
      <head>
        <meta http-equiv="Content-Type" content="text/html; charset=utf-8"/>
        <style>
          body { font-family: Arial, sans-serif; font-size: 9pt; }
          table { border-collapse: collapse; margin-left: 12px; }
          td { border: 1px solid #c0c0c0; padding: 1px 4px; vertical-align: top; }
          td.name { font-weight: bold; background: #f0f0f0; }
        </style>
      </head>
      <body>
        <xsl:apply-templates select="*"/>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="*">
    <table>
      <tr>
        <td class="name">
          <xsl:value-of select="local-name()"/>
          <xsl:for-each select="@*">
            <xsl:text> </xsl:text>
            <xsl:value-of select="local-name()"/>="<xsl:value-of select="."/>"
          </xsl:for-each>
        </td>
        <td>
          <xsl:choose>
            <xsl:when test="*">
              <xsl:apply-templates select="*"/>
            </xsl:when>
            <xsl:otherwise>
              <xsl:value-of select="."/>
            </xsl:otherwise>
          </xsl:choose>
        </td>
      </tr>
    </table>
  </xsl:template>
</xsl:stylesheet>
