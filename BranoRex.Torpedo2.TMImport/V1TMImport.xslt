<?xml version="1.0" encoding="utf-8"?>
<!-- Turns a version 1.0 model file into the XML that XmlSerializer reads as a ThreatModel. A 1.0
     file holds the model's elements under the same names, possibly written with a namespace
     prefix. The file is read with namespaces off, so a prefix is part of each name: every element
     and attribute is rebuilt under its name without the prefix, text is copied, and only the
     namespace declarations are left out. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <!-- The name after the first colon, or the whole name when it has none. -->
  <xsl:template match="*">
    <xsl:element name="{substring(name(), string-length(substring-before(name(), ':')) + 1 + number(contains(name(), ':')))}">
      <xsl:apply-templates select="@*[not(name() = 'xmlns' or starts-with(name(), 'xmlns:'))] | node()" />
    </xsl:element>
  </xsl:template>
  <xsl:template match="@*">
    <xsl:attribute name="{substring(name(), string-length(substring-before(name(), ':')) + 1 + number(contains(name(), ':')))}">
      <xsl:value-of select="." />
    </xsl:attribute>
  </xsl:template>
</xsl:stylesheet>
