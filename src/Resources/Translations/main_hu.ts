<?xml version="1.0" encoding="utf-8"?>
<!DOCTYPE TS>
<TS version="2.1" language="hu_HU">
<context><name>main</name>
<message><source>By selecting install you agree to our &lt;a href="https://www.lanmeza.example/eula" style="color:#b1b1b1"&gt;Terms &amp; Policies&lt;/a&gt;</source><translation>A Telepítés kiválasztásával elfogadja &lt;a href="https://www.lanmeza.example/eula" style="color:#b1b1b1"&gt;Feltételeinket és szabályzatainkat&lt;/a&gt;</translation></message>
<message><source>You're almost done</source><translation>Már majdnem kész</translation></message>
<message><source>Close</source><translation>Bezárás</translation></message>
<message><source>Free and secure calls and messages</source><translation>Ingyenes és biztonságos hívások és üzenetek</translation></message>
<message><source>Install</source><translation>Telepítés</translation></message>
<message><source>Installing...</source><translation>Telepítés...</translation></message>
<message><source>A newer version of this product is installed.</source><translation>A termék egy újabb verziója már telepítve van.</translation></message>
<message><source>One or more issues caused the setup to fail</source><translation>A telepítés egy vagy több probléma miatt sikertelen volt</translation></message>
<message><source>Remove</source><translation>Eltávolítás</translation></message>
<message><source>Click "Remove" to uninstall it.</source><translation>Kattintson az "Eltávolítás" gombra az eltávolításhoz.</translation></message>
<message><source>The same Lanmeza account on all your devices</source><translation>Ugyanaz a Lanmeza-fiók az összes eszközén</translation></message>
<message><source>Uninstalling...</source><translation>Eltávolítás...</translation></message>
<message><source>Lanmeza for Desktop</source><translation>Lanmeza asztali számítógépre</translation></message>
<message><source>You won't be able to stop the installation once it begins</source><translation>A telepítés elindítása után már nem lehet leállítani</translation></message>
<message><source>Installation finished!</source><translation>A telepítés befejeződött!</translation></message>
<message><source>Retry</source><translation>Újra</translation></message>
<message><source>Failed to download installation files. Please, check your internet connection and try again</source><translation>Nem sikerült letölteni a telepítőfájlokat. Ellenőrizze az internetkapcsolatot, és próbálja újra</translation></message>
<message><source>Operation Canceled</source><translation>A művelet megszakítva</translation></message>
<message><source>Are you sure you want to cancel?&#13;&#10;'Yes' - Confirm to cancel the installation.&#13;&#10;'No' - Not confirming to cancel the installation</source><translation>Biztosan meg szeretné szakítani?&#13;&#10;'Igen' - A telepítés megszakításának megerősítése.&#13;&#10;'Nem' - A telepítés ne szakadjon meg</translation></message>
<message><source>Cancel</source><translation>Mégse</translation></message>
<message><source>Error</source><translation>Hiba</translation></message>
<message><source>Warning</source><translation>Figyelmeztetés</translation></message>
<message><source>Information</source><translation>Információ</translation></message>
<message><source>Abort</source><translation>Megszakítás</translation></message>
<message><source>Ignore</source><translation>Kihagyás</translation></message>
<message><source>Stop</source><translation>Leállítás</translation></message>
<message><source>Files In Use</source><translation>Használatban lévő fájlok</translation></message>
<message><source>Click 'Ignore' to continue setup(reboot maybe required)</source><translation>Kattintson a 'Kihagyás' gombra a telepítés folytatásához (újraindításra lehet szükség)</translation></message>
<message><source>The following applications are using files that need to be updated by this setup.</source><translation>A következő alkalmazások olyan fájlokat használnak, amelyeket ennek a telepítőnek frissítenie kell.</translation></message>
<message><source>Click 'Stop' to close the application.</source><translation>Kattintson a 'Leállítás' gombra az alkalmazás bezárásához.</translation></message>
<message><source>Click 'Abort' to abort setup.</source><translation>Kattintson a 'Megszakítás' gombra a telepítés megszakításához.</translation></message>
<message><source>OK</source><translation>OK</translation></message>
<message><source>No</source><translation>Nem</translation></message>
<message><source>Yes</source><translation>Igen</translation></message>
<message><source>Update</source><translation>Frissítés</translation></message>
<message><source>Lanmeza will be downloaded and installed on your computer.</source><translation>A Lanmeza letöltődik és települ a számítógépére.</translation></message>
<message><source>Lanmeza will be updated to the latest version.</source><translation>A Lanmeza a legújabb verzióra frissül.</translation></message>
<message><source>Continue</source><translation>Folytatás</translation></message>
</context>
</TS>
