<?xml version="1.0" encoding="utf-8"?>
<!-- Application style sheet: style sets named by the heading bar's mode buttons. -->
<styleLibrary>
  <styleSets>
    <styleSet name="InterviewSelect" />
    <styleSet name="FormsSelect" />
    <styleSet name="InterviewFormsSelect" />
  </styleSets>
</styleLibrary>
