<?xml version="1.0" encoding="utf-8"?>
<!-- Turns a deployment report into one Component element for each system that has a Name and an
     Extends type. The report is read with namespaces off, so names are matched as written. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8" />
  <xsl:template match="/">
    <Components>
      <xsl:for-each select="//*[@Name and @Extends]">
        <Component Name="{@Name}" Extends="{@Extends}" />
      </xsl:for-each>
    </Components>
  </xsl:template>
</xsl:stylesheet>
