<?xml version="1.0" encoding="utf-8"?>
<!-- The same plain rendering as mdas.xslt. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="mdas.xslt"/>
</xsl:stylesheet>
