-- The game's first script: LuaManager runs it once the resources are ready.
print("main.lua: the game started")

function OnMainRestart()
    print("main.lua: restart")
end

function OnMainStop()
    print("main.lua: stop")
end
