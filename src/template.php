<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8">
<title>Excel Converter</title>
<link rel="stylesheet" type="text/css" href="contentslider.css">
<script type="text/javascript" src="contentslider.js"></script>
</head>
<body>
<div class="contentslider">
<!--includes-->
</div>
</body>
</html>
