Ending 03
end()
