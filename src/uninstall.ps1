# Removes the install folder and the shortcuts once Uninstall.exe (WaitPid) has exited.
param([string]$InstallDir, [int]$WaitPid)
Wait-Process -Id $WaitPid -ErrorAction SilentlyContinue
$lnk = '佳鸿Buddy.lnk'
Remove-Item -LiteralPath (Join-Path ([Environment]::GetFolderPath('Desktop')) $lnk) -ErrorAction SilentlyContinue
Remove-Item -LiteralPath (Join-Path "$env:APPDATA\Microsoft\Windows\Start Menu\Programs" $lnk) -ErrorAction SilentlyContinue
Remove-Item -LiteralPath $InstallDir -Recurse -Force -ErrorAction SilentlyContinue
